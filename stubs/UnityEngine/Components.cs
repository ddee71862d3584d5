// Stand-in for the Unity engine: cameras, animation, physics bodies, meshes, sound, resources and saved prefs.
// Nothing is drawn, simulated or heard: the host shows what they hold.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public enum CameraClearFlags
	{
		SolidColor = 2,
		Depth = 3,
	}

	public enum SystemLanguage
	{
		English = 10,
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class Camera : Behaviour
	{
		public CameraClearFlags clearFlags;
		public Color backgroundColor;
		public int cullingMask = -1;

		// A screen point is the same x,y in the world; the ray starts at the camera's depth.
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(new Vector3(position.x, position.y, transform.position.z), new Vector3(0, 0, 1));
		}
	}

	public class AnimationClip : Object { }

	public class AnimationState
	{
		public AnimationClip clip;
		public string name;
	}

	// Events are not fired here: the host sends them.
	public class Animation : Behaviour, IEnumerable
	{
		private List<AnimationState> states = new List<AnimationState>();

		public string playing { get; private set; }
		public bool isPlaying { get { return playing != null; } }

		internal override void Copied()
		{
			states = new List<AnimationState>(states);
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			states.Add(new AnimationState { clip = clip, name = newName });
		}

		public bool Play(string animation)
		{
			if (!states.Exists(s => s.name == animation)) {
				return false;
			}
			playing = animation;
			return true;
		}

		public void Stop()
		{
			playing = null;
		}

		public void Stop(string name)
		{
			if (playing == name) {
				playing = null;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return states.ToArray().GetEnumerator();
		}
	}

	// No physics simulation: forces are not applied.
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;

		public void AddForce(Vector3 force) { }

		public void AddTorque(Vector3 torque) { }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class Mesh : Object
	{
		private Color[] m_Colors = new Color[4];

		public int vertexCount { get { return 4; } }

		public Color[] colors {
			get { return (Color[])m_Colors.Clone(); }
			set { m_Colors = (Color[])value.Clone(); }
		}
	}

	// A blank placeholder quad: four vertices whose colours are clear.
	public class MeshFilter : Component
	{
		private Mesh m_Mesh;

		public Mesh mesh { get { return m_Mesh ?? (m_Mesh = new Mesh()); } }

		internal override void Copied()
		{
			m_Mesh = null;
		}
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		private float m_Time;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = clip != null;
			m_Time = 0;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		// A clip that doesn't loop ends after its length.
		internal void Tick(float deltaTime)
		{
			m_Time += deltaTime;
			if (isPlaying && !loop && m_Time >= clip.length) {
				isPlaying = false;
			}
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		// A TextAsset read from Resources/<path>.txt beside the built program.
		public static T Load<T>(string path) where T : Object
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (typeof(T) != typeof(TextAsset) || !File.Exists(file)) {
				return null;
			}
			return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) } as T;
		}
	}

	// Kept in a file under Application.persistentDataPath, so a save outlives the program.
	public static class PlayerPrefs
	{
		internal static string loaded;
		private static Dictionary<string, string> s_Prefs;

		private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		private static Dictionary<string, string> Prefs {
			get {
				if (loaded != FilePath) {
					loaded = FilePath;
					s_Prefs = File.Exists(loaded) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(loaded)) : new Dictionary<string, string>();
				}
				return s_Prefs;
			}
		}

		public static string GetString(string key)
		{
			return Prefs.TryGetValue(key, out string value) ? value : "";
		}

		public static void SetString(string key, string value)
		{
			Prefs[key] = value;
		}

		public static bool HasKey(string key)
		{
			return Prefs.ContainsKey(key);
		}

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
		}
	}
}
