using System;
using System.Globalization;
using System.Text;
using UnityEngine;

// The player's commands, one a line: the host runs the frames and passes the input on.
public static class Host
{
	public static void Run(string line)
	{
		// Repeated spaces are ignored, and a blank line does nothing.
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0) {
			return;
		}
		// A missing argument, a bad number or a failing command is printed as an error, and the
		// run goes on.
		try {
			switch (word[0]) {
				case "wait":
					// InvariantCulture makes "0.5" parse with a dot whatever the locale.
					Frames(float.Parse(word[1], CultureInfo.InvariantCulture));
					break;
				case "tap":
					Tap(word[1]);
					break;
				case "key":
					Input.KeyUp(Enum.Parse<KeyCode>(word[1]));
					Engine.Step();
					break;
				case "send":
					Find(word[1]).SendMessage(word[2], word.Length > 3 ? word[3] : null);
					break;
				case "add":
					// The game's assembly is tried first, then the engine's by full name, then
					// with "UnityEngine." prefixed.
					Type type = typeof(GameController).Assembly.GetType(word[2]) ?? typeof(GameObject).Assembly.GetType(word[2])
						?? typeof(GameObject).Assembly.GetType("UnityEngine." + word[2]) ?? throw new ArgumentException("no type " + word[2]);
					(GameObject.Find(word[1]) ?? new GameObject(word[1])).AddComponent(type);
					break;
				case "show":
					Show(word.Length > 1 ? word[1] : null);
					break;
				default:
					throw new ArgumentException("unknown command " + word[0]);
			}
		} catch (Exception e) {
			// Methods called through reflection wrap their exceptions, so the inner message is the
			// one that means something.
			Console.WriteLine("error: " + line + ": " + (e.InnerException ?? e).Message);
		}
	}

	public static void Frames(float seconds)
	{
		// The count is rounded to whole frames. At 60 frames a second, 0.51 gives 31 frames.
		int frames = (int)Math.Round(seconds * Engine.FrameRate);
		for (int i = 0; i < frames; i++) {
			Engine.Step();
		}
	}

	// A click at the object's screen point, else on the GUI button with that caption.
	static void Tap(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go != null) {
			// Find only returns active objects, so a hidden object falls through to the GUI
			// captions.
			Input.Click(go.transform.position);
		} else if (GUILayout.shown.Contains("[" + name + "]")) {
			GUILayout.click = name;
		} else {
			throw new ArgumentException("nothing named " + name);
		}
		Engine.Step();
	}

	static GameObject Find(string name)
	{
		return GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);
	}

	// What the screen would show: label text, the animation playing, the sound playing, a mesh's first colour, GUI text.
	static void Show(string name)
	{
		// This is the union of every camera's mask, so objects on layers no camera draws are left
		// out.
		int layers = 0;
		foreach (GameObject go in Engine.Objects) {
			if (go.GetComponent<Camera>() != null) {
				layers |= go.GetComponent<Camera>().cullingMask;
			}
		}
		foreach (GameObject go in Engine.Objects) {
			if (!go.activeInHierarchy || (layers & (1 << go.layer)) == 0 || (name != null && go.name != name)) {
				continue;
			}
			StringBuilder what = new StringBuilder();
			exSpriteFont label = go.GetComponent<exSpriteFont>();
			if (label != null && label.text != "") {
				what.Append(" text \"" + label.text.Replace("\n", "\\n") + "\"");
			}
			if (go.animation != null && go.animation.isPlaying) {
				what.Append(" anim " + go.animation.playing);
			}
			foreach (AudioSource source in go.GetComponents<AudioSource>()) {
				if (source.isPlaying) {
					what.Append(" sound " + source.clip.name);
				}
			}
			MeshFilter mesh = go.GetComponent<MeshFilter>();
			if (mesh != null) {
				what.Append(" colour " + mesh.mesh.colors[0]);
			}
			// With a name given, the object is printed even when it shows nothing.
			if (what.Length > 0 || name != null) {
				Console.WriteLine(Path(go.transform) + " " + go.transform.position + what);
			}
		}
		foreach (string shown in GUILayout.shown) {
			Console.WriteLine("gui " + shown.Replace("\n", "\\n"));
		}
	}

	static string Path(Transform t)
	{
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}
}
