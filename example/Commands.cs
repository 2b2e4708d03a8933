// The host's commands: press, key, wait, mouse, hit, show and prefs, each followed by one frame.
using System;
using System.Globalization;
using UnityEngine;

public static class Commands
{
	/// <summary>
	/// One frame is a thirtieth of a second. Every command except key and blank lines ends by
	/// stepping one such frame. The wait command converts its seconds to frames at 30 per second.
	/// </summary>
	public const float Frame = 1 / 30f;

	public static void Run (string line)
	{
		// Empty pieces are dropped, so "press  Play" splits into two words. A blank line returns
		// before any frame is stepped.
		string[] a = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return;
		string arg = a.Length > 1 ? a [1] : "";
		if (a [0] == "press") {
			GameObject go = GameObject.Find (arg);
			BoxCollider bc = go == null ? null : go.GetComponent<BoxCollider> ();
			// If the named object has no BoxCollider, the first direct child that has one becomes
			// the receiver instead. A disabled collider is only reported and gets no message.
			if (go != null && bc == null)
				foreach (Transform t in go.transform)
					if ((bc = t.GetComponent<BoxCollider> ()) != null) { go = t.gameObject; break; }
			if (go == null) Console.WriteLine ("No object " + arg);
			else if (bc != null && !bc.enabled) Console.WriteLine (arg + " is disabled");
			else go.SendMessage (a.Length > 2 ? a [2] : "OnClick");
		} else if (a [0] == "key") {
			// Parsing ignores case and throws on an unknown key name. The key is held for exactly
			// one frame, and the finally block releases it even if the step throws. The early
			// return skips the shared step at the end.
			KeyCode k = Enum.Parse<KeyCode> (arg, true);
			Input.keysHeld.Add (k);
			try { Engine.Step (Frame); } finally { Input.keysHeld.Remove (k); }
			return;
		} else if (a [0] == "wait") {
			// The loop stops at 1 because the shared step at the end adds the last frame. For
			// example, "wait 0.5" rounds to 15, steps 14 frames here and 1 below. Zero or a
			// negative value still steps one frame.
			for (int i = (int)Math.Round (double.Parse (arg, System.Globalization.CultureInfo.InvariantCulture) * 30); i > 1; i--) Engine.Step (Frame);
		} else if (a [0] == "mouse") {
			// A missing second number throws when indexing, and the host loop reports the
			// exception.
			Input.mousePosition = new Vector3 (float.Parse (arg, CultureInfo.InvariantCulture), float.Parse (a [2], CultureInfo.InvariantCulture), 0);
		} else if (a [0] == "hit") {
			// The stand-in for a trigger contact that Unity's physics would report.
			GameObject go = GameObject.Find (arg), other = GameObject.Find (a [2]);
			// The first missing name is reported. Otherwise the first object receives the second
			// object's Collider2D as if their triggers had touched.
			if (go == null) Console.WriteLine ("No object " + arg);
			else if (other == null) Console.WriteLine ("No object " + a [2]);
			else go.SendMessage ("OnTriggerEnter2D", other.GetComponent<Collider2D> ());
		} else if (a [0] == "show") {
			Console.WriteLine ("scene " + Application.loadedLevelName);
			// Only root objects start a tree. Show walks their children itself, so nested objects
			// are not listed twice.
			foreach (GameObject g in Engine.Objects)
				if (g.transform.parent == null) Show (g.transform, "");
		} else if (a [0] == "prefs") {
			foreach (var p in PlayerPrefs.All) Console.WriteLine (p.Key + " = " + p.Value);
		} else Console.WriteLine ("Unknown command: " + string.Join (" ", a));
		Engine.Step (Frame);
	}

	static void Show (Transform t, string indent)
	{
		GameObject go = t.gameObject;
		// An inactive object is skipped together with its whole subtree.
		if (!go.activeInHierarchy) return;
		string s = indent + go.name;
		UILabel l = go.GetComponent<UILabel> ();
		if (l != null && l.enabled) s += " \"" + l.text + "\"";
		UISprite sp = go.GetComponent<UISprite> ();
		if (sp != null && sp.enabled) s += " sprite=" + sp.spriteName;
		UIScrollBar sb = go.GetComponent<UIScrollBar> ();
		if (sb != null) s += " scroll=" + sb.value;
		tk2dClippedSprite c = go.GetComponent<tk2dClippedSprite> ();
		if (c != null) s += " clip=" + c.ClipRect.x + "," + c.ClipRect.y + "," + c.ClipRect.width + "," + c.ClipRect.height;
		AudioSource au = go.GetComponent<AudioSource> ();
		if (au != null && au.isPlaying) s += " playing";
		// Position is printed only for objects drawn with a SpriteRenderer.
		if (go.GetComponent<SpriteRenderer> () != null) s += " at " + t.position;
		Console.WriteLine (s);
		// Each level of depth adds one space of indent.
		foreach (Transform ch in t) Show (ch, indent + " ");
	}
}
