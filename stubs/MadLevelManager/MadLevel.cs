// A small replacement for the Mad Level Manager asset: the level configuration in one group, the
// level loaded last, its extension scenes, and the completion profile kept in PlayerPrefs.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MadLevelManager
{
	public class MadLevelConfiguration
	{
		public string name, scene, arguments;
		public MadLevel.Type type;
		// Scenes that follow the level's own scene.
		public string[] extension = new string[0];
	}

	public static class MadLevel
	{
		public enum Type { Level }

		// The configuration's one group, in order.
		public static MadLevelConfiguration[] levels;
		public static string currentLevelName, arguments;
		static int current = -1, step;

		public static bool hasExtension { get { return current >= 0 && levels[current].extension.Length > 0; } }

		/// <summary>
		/// Stands for the level select screen: sets the current level and loads its scene.
		/// </summary>
		public static void LoadLevelByName(string levelName)
		{
			current = Array.FindIndex(levels, l => l.name == levelName);
			step = 0;
			currentLevelName = levelName;
			arguments = levels[current].arguments;
			SceneManager.LoadScene(levels[current].scene);
		}

		public static bool CanContinue()
		{
			return hasExtension && step < levels[current].extension.Length;
		}

		public static void Continue()
		{
			SceneManager.LoadScene(levels[current].extension[step++]);
		}

		public static bool HasNextInGroup(Type type)
		{
			return Next(type) != null;
		}

		public static void LoadNextInGroup(Type type)
		{
			LoadLevelByName(Next(type).name);
		}

		static MadLevelConfiguration Next(Type type)
		{
			return Array.Find(levels, l => Array.IndexOf(levels, l) > current && l.type == type);
		}
	}

	public static class MadLevelProfile
	{
		public static void SetCompleted(string levelName, bool completed)
		{
			PlayerPrefs.SetInt(levelName + " completed", completed ? 1 : 0);
		}

		public static bool IsCompleted(string levelName)
		{
			return PlayerPrefs.GetInt(levelName + " completed") == 1;
		}
	}
}
