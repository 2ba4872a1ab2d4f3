using UnityEngine;

/// <summary>
/// A menu of 3D buttons seen by this object's camera: a tap is taken from the touch that begins,
/// and buttons answer on the layer in _layer.
/// </summary>
[System.Serializable]
public class Base3dMenu : MonoBehaviour
{
    protected int _layer;
    protected bool _waiting = false;
    protected int _fingerID = -1;

    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnDestroy()
    {
    }

    /// <summary>
    /// The screen position of a touch that begins this frame, whose finger is kept in _fingerID;
    /// zero when none begins.
    /// </summary>
    protected Vector2 IsClick()
    {
        for (int i = 0; i < Input.touchCount; ++i)
        {
            Touch touch = Input.GetTouch(i);
            if (touch.phase == TouchPhase.Began)
            {
                _fingerID = touch.fingerId;
                return touch.position;
            }
        }
        return Vector2.zero;
    }

    /// <summary>
    /// Plays the clip from its start, or from its end when the speed is negative; speed 0 keeps
    /// the clip's time. Returns the clip's length.
    /// </summary>
    public static float PlayAnim(Animation anim, string name, float speed)
    {
        AnimationState state = anim[name];
        state.speed = speed;
        if (speed > 0) state.time = 0;
        else if (speed < 0) state.time = state.length;
        anim.Play(name);
        return state.length;
    }

    public static void SetLayerRecursively(GameObject obj, int layer)
    {
        obj.layer = layer;
        foreach (Transform child in obj.transform)
            SetLayerRecursively(child.gameObject, layer);
    }

    protected virtual System.Collections.IEnumerator ClickButton(GameObject btn)
    {
        yield return StartCoroutine(ClickButton(btn.name, btn));
    }

    protected virtual System.Collections.IEnumerator ClickButton(string name)
    {
        yield return StartCoroutine(ClickButton(name, null));
    }

    protected virtual System.Collections.IEnumerator ClickButton(string name, GameObject btn)
    {
        yield break;
    }

    public virtual System.Collections.IEnumerator WaitForDoubleClick(float time)
    {
        yield return new WaitForSeconds(time);
    }

    protected virtual System.Collections.IEnumerator _UseAeroBombCallBack(bool result)
    {
        yield break;
    }
}
