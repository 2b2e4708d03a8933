// Stand-in for 2D Toolkit (tk2d): the clipped health-bar sprite and the camera marker.
using UnityEngine;

public class tk2dClippedSprite : MonoBehaviour { public Rect ClipRect; }
public class tk2dCamera : MonoBehaviour { }
