/*
 * Serializable data for one tutorial step: a caption, text and video name, plus flags for which
 * camera and bomb actions are allowed.
 */
using UnityEngine;

[System.Serializable]
public class TutorialItem
{
    public string caption;
    public string text;
    public string video;
    public bool canRotateCameraHorizontal;
    public bool canRotateCameraVertical;
    public bool canZoomCamera;
    public bool canSelectBeam;
    public bool canSetBomb;
    public bool canRemoveBomb;
    public bool canSetBombOrder;
    /// <summary>
    /// Sets only the three strings, so every permission flag stays false.
    /// </summary>
    public TutorialItem(string caption, string text, string video)
    {
        this.caption = caption;
        this.text = text;
        this.video = video;
    }
}
