// The engine's own part of the Unity stand-in, not Unity's: the build settings, the shown scene's
// objects and coroutines, and the frame loop that Unity's player runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// Scene names in build order, and the callback that builds a scene's objects by name.
		public static string[] scenes;
		public static Action<string> build;
		// Set by Application.Quit.
		public static bool quit;

		internal static int scene, pending = -1;
		internal static float frame, time;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(IEnumerator routine, float at)> routines = new List<(IEnumerator, float)>();

		/// <summary>
		/// Loads the first scene.
		/// </summary>
		public static void Start()
		{
			pending = 0;
			Load();
		}

		/// <summary>
		/// Runs one frame of the given seconds: Start, Update, the coroutines whose wait is over, then a
		/// pending scene load. Returns whether a scene was loaded.
		/// </summary>
		public static bool Frame(float seconds)
		{
			frame = seconds;
			time += Time.deltaTime;
			var scripts = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (var s in scripts)
			{
				if (Live(s) && !s.started)
				{
					s.started = true;
					Call(s, "Start");
				}
			}
			foreach (var s in scripts)
			{
				if (Live(s)) Call(s, "Update");
			}
			foreach (var r in routines.Where(r => r.at <= time).ToList())
			{
				routines.Remove(r);
				Run(r.routine);
			}
			if (pending < 0) return false;
			Load();
			return true;
		}

		static void Load()
		{
			scene = pending;
			pending = -1;
			objects.Clear();
			routines.Clear();
			build(scenes[scene]);
		}

		static bool Live(MonoBehaviour s)
		{
			return s.enabled && s.gameObject.activeInHierarchy;
		}

		internal static void Call(MonoBehaviour s, string method, params object[] args)
		{
			s.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(s, args);
		}

		internal static void Run(IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}
	}
}
