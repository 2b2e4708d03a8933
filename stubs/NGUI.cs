// Stand-in for NGUI, the UI library the scenes use: labels, sprites, a scroll bar, panels, the scale
// tween that calls back its receiver when done, and NGUITools.AddChild.
using UnityEngine;

public class UILabel : MonoBehaviour { public string text; }
public class UISprite : MonoBehaviour { public string spriteName; }
public class UIScrollBar : MonoBehaviour { public float value; }
public class UIPanel : MonoBehaviour { }

// Runs its duration while enabled (on unscaled time, as NGUI tweens do), then sends callWhenFinished
// to eventReceiver and disables itself; enabling it again runs it again.
public class TweenScale : MonoBehaviour
{
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float elapsed;

	void OnEnable () { elapsed = 0f; }

	void Update ()
	{
		elapsed += Time.unscaledDeltaTime;
		if (elapsed < duration) return;
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty (callWhenFinished)) eventReceiver.SendMessage (callWhenFinished);
	}
}

public static class NGUITools
{
	public static GameObject AddChild (GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate (prefab, Vector3.zero, Quaternion.identity);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		return go;
	}
}
