using UnityEngine;

/// <summary>
/// The level's camera: it circles the point it looks at, turns with a drag, and a tap on a beam
/// selects that beam for a bomb. GameMenu drives it through the static calls.
/// </summary>
[System.Serializable]
public class CameraClass : MonoBehaviour
{
    public const int BEAM_LAYER = 12;

    static CameraClass _this;

    Vector3 _center;
    Transform _target;
    float _yaw;
    float _pitch;
    float _distance = 10;
    bool _active = true;
    bool _dragging;
    int _fingerID = -1;
    Vector2 _startPosition;
    Vector2 _lastPosition;

    public virtual void Awake()
    {
        _this = this;
    }

    public static void UpdateCam()
    {
        _this.UpdateCamera();
    }

    /// <summary>
    /// Menu buttons take no tap while the camera is being turned.
    /// </summary>
    public static bool CanClickMenuItem()
    {
        return !_this._dragging;
    }

    /// <summary>
    /// Looks at the target, or at the level's start point when the target is null.
    /// </summary>
    public static void SetTarget(Transform target)
    {
        _this._target = target;
        _this.Place();
    }

    public static void Deactivate()
    {
        _this._active = false;
    }

    /// <summary>
    /// x and y are the start angles around and above the level, height the point looked at.
    /// </summary>
    public static void SetStartPosition(CameraStartPosition position)
    {
        _this._yaw = position.x;
        _this._pitch = position.y;
        _this._distance = position.distance;
        _this._center = new Vector3(0, position.height, 0);
        SetTarget(null);
    }

    void Place()
    {
        transform.eulerAngles = new Vector3(_pitch, _yaw, 0);
        transform.position = (_target != null ? _target.position : _center) - transform.forward * _distance;
    }

    void UpdateCamera()
    {
        if (!_active || !GameMenu.CanCameraUpdate() || GameMenu.IsWaiting())
        {
            _fingerID = -1;
            _dragging = false;
            return;
        }
        for (int i = 0; i < Input.touchCount; ++i)
        {
            Touch touch = Input.GetTouch(i);
            if (touch.phase == TouchPhase.Began)
            {
                _fingerID = touch.fingerId;
                _startPosition = _lastPosition = touch.position;
            }
            if (touch.fingerId != _fingerID) continue;
            if (touch.phase == TouchPhase.Moved)
            {
                if ((touch.position - _startPosition).magnitude > CONST.CAMERA_ROTATION_DISTANCE_K * Screen.width)
                    _dragging = true;
                if (_dragging)
                {
                    // A drag across the whole screen height turns the camera by 180 degrees.
                    if (Tutorial.CanRotateCameraHorizontal())
                        _yaw += (touch.position.x - _lastPosition.x) * 180 / Screen.height;
                    if (Tutorial.CanRotateCameraVertical())
                        _pitch = Mathf.Clamp(_pitch - (touch.position.y - _lastPosition.y) * 180 / Screen.height, 0, 80);
                    Place();
                }
                _lastPosition = touch.position;
            }
            else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                if (!_dragging && touch.phase == TouchPhase.Ended) Tap(touch);
                _fingerID = -1;
                _dragging = false;
            }
        }
    }

    /// <summary>
    /// A tap selects the beam under it; a second tap on the selected beam confirms its bomb.
    /// </summary>
    void Tap(Touch touch)
    {
        RaycastHit hit;
        if (!Physics.Raycast(camera.ScreenPointToRay(touch.position), out hit, 100, 1 << BEAM_LAYER))
            return;
        LevelGame level = (LevelGame)FindObjectOfType(typeof(LevelGame));
        if (touch.tapCount > 1 && level.IsSelected(hit.transform.gameObject))
            GameMenu.DoubleClick();
        else
            level.SelectBeam(hit.transform.gameObject);
    }
}
