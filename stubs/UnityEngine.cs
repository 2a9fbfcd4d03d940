// Stand-in for the Unity engine: only the types and members the game's scripts call, and the few
// hooks the player needs to build scenes and run frames. Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Only a null check here; Unity's own operator also gives false for an object that has
		/// been destroyed.
		/// </summary>
		public static implicit operator bool (Object o)
		{
			return o != null;
		}

		public static Object[] FindObjectsOfType (Type type)
		{
			return SceneManager.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).Where (type.IsInstanceOfType).ToArray ();
		}

		public static Object FindObjectOfType (Type type)
		{
			return FindObjectsOfType (type).FirstOrDefault ();
		}

		public static T[] FindObjectsOfType<T> () where T : Object
		{
			return FindObjectsOfType (typeof (T)).Cast<T> ().ToArray ();
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			return (T)FindObjectOfType (typeof (T));
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		public readonly Transform transform;
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			SceneManager.objects.Add (this);
		}

		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public static GameObject Find (string name)
		{
			// Matches the whole name only; Unity's Find also takes a path with slashes.
			return SceneManager.objects.Find (o => o.name == name && o.activeInHierarchy);
		}

		public void SetActive (bool value)
		{
			active = value;
		}

		public T GetComponent<T> () where T : Component
		{
			return (T)components.Find (c => c is T);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			// Unity sends Awake as soon as a script is added to an active object; here only
			// RunFrame sends it, to scripts present right after a scene is built.
			var component = new T { gameObject = this, name = name };
			components.Add (component);
			return component;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component {
		Transform mParent;
		List<Transform> children = new List<Transform> ();

		public Transform parent {
			get { return mParent; }
			set {
				mParent = value;
				// Unlike Unity, the old parent keeps this transform among its children, and a null
				// parent throws instead of detaching.
				value.children.Add (this);
			}
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain field: setting it sends no OnEnable or OnDisable, as Unity's property does.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void Invoke (string methodName, float time)
		{
			SceneManager.invokes.Add ((Time.time + time, this, methodName));
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}

		// Calls a message such as Start or Update if the script has it; like the engine, an
		// exception is logged and the frame goes on.
		internal void Send (string message)
		{
			var method = GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				method?.Invoke (this, null);
			} catch (TargetInvocationException e) {
				Debug.LogError (e.InnerException.GetType ().Name + ": " + e.InnerException.Message);
			}
		}
	}

	public class AudioSource : Behaviour {
		public bool isPlaying;

		public void Play ()
		{
			isPlaying = true;
			Debug.Log ("Sound: " + name + " plays");
		}

		public void Stop ()
		{
			isPlaying = false;
			Debug.Log ("Sound: " + name + " stops");
		}
	}

	public class Texture : Object {
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime;
		public static float time;
	}

	// Kept in a small file of the folder the player starts in; tests start empty.
	public static class PlayerPrefs {
		static SortedDictionary<string, object> prefs = new SortedDictionary<string, object> ();
		static string path = null;

		public static int GetInt (string key, int defaultValue = 0)
		{
			object value;
			return prefs.TryGetValue (key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			prefs [key] = value;
		}

		public static void SetString (string key, string value)
		{
			prefs [key] = value;
		}

		public static IEnumerable<string> All ()
		{
			return prefs.Select (p => p.Key + "=" + (p.Value is string ? "\"" + p.Value + "\"" : p.Value));
		}

		public static void Load (string file)
		{
			path = file;
			if (File.Exists (file))
				foreach (var line in File.ReadAllLines (file)) {
					var pair = line.Split ('=', 2);
					prefs [pair [0]] = pair [1].StartsWith ("\"") ? pair [1].Trim ('"') : int.Parse (pair [1]);
				}
		}

		public static void Save ()
		{
			if (path != null)
				File.WriteAllLines (path, All ());
		}
	}

	public static class Application {
		public static bool isQuitting = false;

		public static int loadedLevel { get { return Array.IndexOf (SceneManager.scenesInBuild, SceneManager.GetActiveScene ().name); } }

		public static void LoadLevel (string name)
		{
			SceneManager.LoadScene (name);
		}

		public static void LoadLevel (int index)
		{
			SceneManager.LoadScene (SceneManager.scenesInBuild [index]);
		}

		public static void OpenURL (string url)
		{
			// Only logs; Unity opens the address.
			Debug.Log ("Opening " + url);
		}

		public static void Quit ()
		{
			Debug.Log ("Application quits");
			isQuitting = true;
		}
	}

	public static class Debug {
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}

		public static void LogWarning (object message)
		{
			Console.WriteLine ("Warning: " + message);
		}

		public static void LogError (object message)
		{
			Console.WriteLine ("Error: " + message);
		}
	}

	public enum KeyCode { Escape }

	public static class Input {
		static KeyCode? down = null;

		// Held down for the next frame only.
		public static void Press (KeyCode key)
		{
			down = key;
		}

		internal static void Release ()
		{
			down = null;
		}

		public static bool GetKeyDown (KeyCode key)
		{
			return down == key;
		}
	}

	public static class Social {
		public static ISocialPlatform Active { get; set; } = new SocialPlatforms.Local ();
		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportScore (long score, string board, Action<bool> callback)
		{
			Active.ReportScore (score, board, callback);
		}

		public static void ReportProgress (string achievementID, double progress, Action<bool> callback)
		{
			Active.ReportProgress (achievementID, progress, callback);
		}

		public static void ShowLeaderboardUI ()
		{
			Active.ShowLeaderboardUI ();
		}

		public static void ShowAchievementsUI ()
		{
			Active.ShowAchievementsUI ();
		}
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser {
		bool authenticated { get; }
		void Authenticate (Action<bool> callback);
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportScore (long score, string board, Action<bool> callback);
		void ReportProgress (string achievementID, double progress, Action<bool> callback);
		void ShowLeaderboardUI ();
		void ShowAchievementsUI ();
	}

	// The platform before any is activated: its user is signed out and cannot sign in.
	public class Local : ISocialPlatform, ILocalUser {
		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get { return false; } }

		public void Authenticate (Action<bool> callback)
		{
			callback (false);
		}

		public void ReportScore (long score, string board, Action<bool> callback)
		{
			callback (false);
		}

		public void ReportProgress (string achievementID, double progress, Action<bool> callback)
		{
			callback (false);
		}

		public void ShowLeaderboardUI ()
		{
		}

		public void ShowAchievementsUI ()
		{
		}
	}
}

namespace UnityEngine.SceneManagement {
	public enum LoadSceneMode { Single }

	public struct Scene {
		public string name;
	}

	public static class SceneManager {
		public static Action<string> builder;
		public static string[] scenesInBuild;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<(float due, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)> ();
		static string active = null, pending = null;

		public static bool loading { get { return pending != null; } }

		public static Scene GetActiveScene ()
		{
			return new Scene { name = active };
		}

		public static void LoadScene (string name, LoadSceneMode mode = LoadSceneMode.Single)
		{
			pending = name;
		}

		// One frame: a pending load first (the old scene's objects go, the new ones are built and
		// awoken), then due invokes, Start and Update.
		public static void RunFrame (float seconds)
		{
			if (pending != null) {
				Debug.Log ("Scene: " + pending);
				objects.Clear ();
				invokes.Clear ();
				active = pending;
				pending = null;
				builder (active);
				// Only scripts on objects active at load are awoken; Unity awakes an inactive
				// object's scripts when it is first activated, which never happens here.
				foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour> ())
					behaviour.Send ("Awake");
			}
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (var invoke in invokes.FindAll (i => i.due <= Time.time)) {
				invokes.Remove (invoke);
				invoke.target.Send (invoke.method);
			}
			foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour> ())
				Run (behaviour, null);
			foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour> ())
				Run (behaviour, "Update");
			Input.Release ();
		}

		static void Run (MonoBehaviour behaviour, string message)
		{
			if (!behaviour.enabled || !behaviour.gameObject.activeInHierarchy)
				return;
			if (!behaviour.started) {
				behaviour.started = true;
				behaviour.Send ("Start");
			}
			if (message != null)
				behaviour.Send (message);
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}

	public class Image : Behaviour {
	}
}

namespace UnityEngine.EventSystems {
	public class EventSystem {
		public static EventSystem current = new EventSystem ();
		public GameObject currentSelectedGameObject;
	}
}
