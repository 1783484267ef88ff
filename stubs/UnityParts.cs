// Stand-in for the rest of the Unity engine that the game's scripts call (UnityEngine,
// UnityEngine.SocialPlatforms): PlayerPrefs, audio, camera, lights, quality, animation, attributes
// and Social, whose default platform (Unity's Local) is never signed in and answers every report false.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine.SocialPlatforms;

[assembly: InternalsVisibleTo ("Player")]

namespace UnityEngine
{
	/// <summary>In memory; Load and Save read and write the host's file, a line a key.</summary>
	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, object> prefs = new SortedDictionary<string, object> ();
		static string file;

		public static IEnumerable<KeyValuePair<string, object>> All => prefs;
		public static int GetInt (string key, int defaultValue = 0) => prefs.TryGetValue (key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat (string key, float defaultValue = 0) => prefs.TryGetValue (key, out object v) && v is float f ? f : defaultValue;
		public static string GetString (string key, string defaultValue = "") => prefs.TryGetValue (key, out object v) && v is string s ? s : defaultValue;
		public static void SetInt (string key, int value) => prefs[key] = value;
		public static void SetFloat (string key, float value) => prefs[key] = value;
		public static void SetString (string key, string value) => prefs[key] = value;
		public static bool HasKey (string key) => prefs.ContainsKey (key);
		public static void DeleteAll () => prefs.Clear ();

		public static void Load (string path)
		{
			file = path;
			foreach (string[] line in File.Exists (path) ? File.ReadAllLines (path).Select (l => l.Split ('\t')) : new string[0][])
			{
				prefs[line[0]] = Convert.ChangeType (line[2], Type.GetType ("System." + line[1]), CultureInfo.InvariantCulture);
			}
		}

		public static void Save ()
		{
			// Writes only after Load has set a path; Unity's Save takes no path and always writes
			// to its own store.
			if (file != null)
			{
				File.WriteAllLines (file, prefs.Select (p => p.Key + "\t" + p.Value.GetType ().Name + "\t" + Convert.ToString (p.Value, CultureInfo.InvariantCulture)));
			}
		}
	}

	public class AudioClip : Object
	{
		public AudioClip (string name) => this.name = name;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying turns true whenever a clip is set, never turns back to false, and no sound
		/// plays; in Unity it ends when the clip ends.
		/// </summary>
		public void Play () => isPlaying = clip != null;
		/// <summary>
		/// Empty here, whereas Unity creates a temporary object that plays the clip at the
		/// position.
		/// </summary>
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position, float volume = 1) { }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public static Camera main => GameObject.FindGameObjectsWithTag ("MainCamera").Select (g => g.GetComponent<Camera> ()).FirstOrDefault ();
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class Material : Object { }

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public static class QualitySettings
	{
		public static readonly string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		static int level = 3;
		public static int GetQualityLevel () => level;
		public static void SetQualityLevel (int index, bool applyExpensiveChanges) => level = index;
	}

	public class Animator : Behaviour
	{
		internal readonly SortedDictionary<string, bool> flags = new SortedDictionary<string, bool> ();
		public bool GetBool (string name) => flags.TryGetValue (name, out bool value) && value;
		public void SetBool (string name, bool value) => flags[name] = value;
	}

	public class Animation : Behaviour { }

	public class ParticleSystem : Component { }

	public class Rigidbody : Component
	{
		public float drag;
	}

	public class TextAsset : Object
	{
		public readonly string text;
		public TextAsset (string text) => this.text = text;
	}

	public class RangeAttribute : Attribute
	{
		/// <summary>
		/// min and max are dropped here; Unity's RangeAttribute keeps them in its min and max
		/// fields.
		/// </summary>
		public RangeAttribute (float min, float max) { }
	}

	public class HideInInspector : Attribute { }

	public class SerializeField : Attribute { }

	public static class Social
	{
		static ISocialPlatform active;
		public static ISocialPlatform Active { get => active ??= new Local (); set => active = value; }
		public static ILocalUser localUser => Active.localUser;
		public static void ReportProgress (string achievementID, double progress, Action<bool> callback) => Active.ReportProgress (achievementID, progress, callback);
		public static void ReportScore (long score, string board, Action<bool> callback) => Active.ReportScore (score, board, callback);
		public static void ShowLeaderboardUI () => Active.ShowLeaderboardUI ();
		public static void ShowAchievementsUI () => Active.ShowAchievementsUI ();
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress (string achievementID, double progress, Action<bool> callback);
		void ReportScore (long score, string board, Action<bool> callback);
		void ShowLeaderboardUI ();
		void ShowAchievementsUI ();
	}

	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate (Action<bool> callback);
	}

	/// <summary>Unity's default platform: never signed in, every report answers false.</summary>
	public class Local : ISocialPlatform, ILocalUser
	{
		public ILocalUser localUser => this;
		public bool authenticated => false;
		public void Authenticate (Action<bool> callback) => callback (false);
		public void ReportProgress (string achievementID, double progress, Action<bool> callback) => callback (false);
		public void ReportScore (long score, string board, Action<bool> callback) => callback (false);
		public void ShowLeaderboardUI () { }
		public void ShowAchievementsUI () { }
	}
}
