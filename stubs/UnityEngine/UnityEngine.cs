// A plain stand-in for the Unity engine: objects, scripts, transforms, time, PlayerPrefs and the
// application. It renders nothing and has no physics; Engine runs its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Numerics;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public static Object FindObjectOfType(Type type)
		{
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			active = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this, name = name };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Calls the method, private ones too, on every script of the object.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			// When no script has the method this stub does nothing, while Unity's SendMessage by
			// default logs an error that there is no receiver.
			foreach (var s in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(s, methodName, value);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// An undefined tag gives null in this stub, unlike Unity, which throws.
			return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>
		/// Runs the routine up to its first yield at once; Engine resumes it.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Run(routine);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.Identity;
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }
		public Vector3 forward { get { return Vector3.Transform(Vector3.UnitZ, rotation); } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		/// <summary>
		/// Turns the rotation so that forward points at the target.
		/// </summary>
		public void LookAt(Transform target)
		{
			var d = target.position - position;
			rotation = Quaternion.CreateFromYawPitchRoll(MathF.Atan2(d.X, d.Z), -MathF.Atan2(d.Y, MathF.Sqrt(d.X * d.X + d.Z * d.Z)), 0);
		}
	}

	public class Collider : Component { }
	public class Collision { }
	public class Sprite : Object { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get { return Engine.frame * timeScale; } }
	}

	/// <summary>
	/// Resumes once the seconds have passed in scaled time, so never while the time scale is 0.
	/// </summary>
	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) { return ints.TryGetValue(key, out var value) ? value : 0; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	public static class Mathf
	{
		public static float Floor(float f) { return MathF.Floor(f); }
		public static int FloorToInt(float f) { return (int)MathF.Floor(f); }
	}

	public static class Application
	{
		public static int loadedLevel { get { return Engine.scene; } }
		public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
		public static void OpenURL(string url) { Debug.Log("Opens " + url); }

		public static void Quit()
		{
			Debug.Log("Quit");
			Engine.quit = true;
		}
	}

	public static class Resources
	{
		/// <summary>
		/// An object named path when Resources/path.png lies beside the build output, else null.
		/// </summary>
		public static T Load<T>(string path) where T : Object, new()
		{
			return File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new T { name = path } : null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine(message); }
	}
}
