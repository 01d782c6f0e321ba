// Stand-in for the Unity engine (UnityEngine), not Unity itself: the screen, application, log,
// PlayerPrefs (kept in a file), audio with clip lengths, the camera's projection, the drawing
// components (which draw nothing) and Social's forwarding to the active platform.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, WindowsEditor, Android }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static string dataPath = Path.Combine(AppContext.BaseDirectory, "Data");
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}

	public static class Screen
	{
		public static int width = 320, height = 568;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class QualitySettings
	{
		public static string[] names = { "Low", "Medium", "High" };
		// Nothing is drawn, so a quality level changes nothing.
		public static void SetQualityLevel(int index) { }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	/// <summary>
	/// Integer preferences in a file of key=value lines at path (the PLAYERPREFS variable, else
	/// playerprefs.txt in the working folder), written on every SetInt.
	/// </summary>
	public static class PlayerPrefs
	{
		public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";
		static Dictionary<string, int> values;
		static string loaded;

		static Dictionary<string, int> Values
		{
			get
			{
				if (loaded != path) {
					values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
					loaded = path;
				}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out int value) ? value : defaultValue; }

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop;
		float startedAt = -1;

		public bool isPlaying { get { return startedAt >= 0 && clip && (loop || Engine.clock - startedAt < clip.length); } }

		public void Play()
		{
			// Like Unity, Play restarts a sound that is already playing.
			if (clip) Debug.Log("Sound: " + clip.name + " plays");
			startedAt = Engine.clock;
		}

		public void Stop() { startedAt = -1; }
	}

	public class Camera : Component
	{
		const float fieldOfView = 60;

		public static Camera main { get { return Engine.objects.Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(); } }

		// A plain perspective projection along +z: pixels from the bottom-left, z the depth.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			float f = Screen.height / 2.0f / (float)Math.Tan(fieldOfView * Math.PI / 360);
			return new Vector3(Screen.width / 2.0f + d.x * f / d.z, Screen.height / 2.0f + d.y * f / d.z, d.z);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	public class TrailRenderer : Renderer
	{
		public float time;
		public Material material;
	}

	public class Material : Object { }

	public class ParticleSystem : Component
	{
		public bool enableEmission;
	}

	// Text on screen at its transform's viewport position (0..1 from the bottom-left).
	public class GUIText : Component
	{
		public string text;
		public int fontSize;
	}

	public static class Social
	{
		public static ISocialPlatform Active;
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowLeaderboardUI();
	}
}

// Only named in using lines of the game: nothing of these is called.
namespace UnityEngine.Advertisements { static class Advertisement { } }
namespace UnityEngine.SceneManagement { static class SceneManager { } }
namespace UnityEngine.Purchasing { static class UnityPurchasing { } }
