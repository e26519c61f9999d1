// A plain stand-in for Unity's UI and scene loading. A scene load is carried out by Engine at the end
// of the current frame.
using System;

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour { public string text; }
	public class Button : MonoBehaviour { }
	public class Image : MonoBehaviour { public Sprite sprite; }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) { Engine.pending = sceneBuildIndex; }
		public static void LoadScene(string sceneName) { LoadScene(Array.IndexOf(Engine.scenes, sceneName)); }
	}
}
