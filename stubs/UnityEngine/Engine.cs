// Stand-in for the Unity engine: saved prefs, the application, logging, and the engine's own
// components. Nothing is drawn, heard or simulated: values are kept for the scripts to read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Host.Output(message == null ? "Null" : message.ToString()); }
	}

	/// <summary>Kept for the life of the process; GetInt and GetString give the default for a missing key.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }

		public static void SetInt(string key, int value) { values[key] = value; }

		public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }

		public static void SetString(string key, string value) { values[key] = value; }

		public static bool HasKey(string key) { return values.ContainsKey(key); }

		public static void DeleteAll() { values.Clear(); }

		/// <summary>For the host: every saved key and value.</summary>
		public static IEnumerable<KeyValuePair<string, object>> All() { return values.OrderBy(v => v.Key, StringComparer.Ordinal).ToList(); }
	}

	public static class Application
	{
		public static string bundleIdentifier = "com.Company.ProductName";

		public static void LoadLevel(int index) { Host.Load(index, new AsyncOperation { progress = 1f }); }

		public static AsyncOperation LoadLevelAsync(int index)
		{
			var operation = new AsyncOperation();
			Host.Load(index, operation);
			return operation;
		}

		public static void OpenURL(string url) { Debug.Log("Opening URL: " + url); }

		public static void Quit() { Debug.Log("Application.Quit"); }
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class Texture : Object { }

	public class AudioClip : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }

		public Texture GetTexture(string propertyName) { Texture t; textures.TryGetValue(propertyName, out t); return t; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = new Material[0];
	}

	public class MeshRenderer : Renderer { }

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		public float speed = 1f;

		public void SetBool(string name, bool value) { parameters[name] = value; }

		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }

		public void SetInteger(string name, int value) { parameters[name] = value; }

		public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) ? (int)v : 0; }
	}

	public class Animation : Behaviour
	{
		public bool Play(string animation) { return true; }
	}

	/// <summary>No sound device: a source is "playing" from PlayOneShot until Stop.</summary>
	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }

		public void PlayOneShot(AudioClip clip) { isPlaying = true; }

		public void Stop() { isPlaying = false; }
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public float mass = 1f, drag;
		public Vector3 velocity;

		// No solver: the push is the velocity it gives, away from the point and fading to nothing at the radius.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
		{
			Vector3 away = transform.position - explosionPosition;
			float falloff = 1f - away.magnitude / explosionRadius;
			if (falloff > 0f) velocity += (away.normalized + Vector3.up * upwardsModifier).normalized * (explosionForce * falloff * Time.fixedDeltaTime / mass);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one, center;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct RaycastHit { }

	/// <summary>
	/// No navigation mesh: while enabled the agent walks straight to its destination and stops within
	/// stoppingDistance. Its first path is pending until the next frame, as Unity's navigation runs
	/// after the scripts; until then the remaining distance reads 0.
	/// </summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, stoppingDistance;
		public Vector3 destination;
		int pathFrame = -1;

		bool hasPath { get { return pathFrame >= 0 && Time.frameCount > pathFrame; } }

		public bool pathPending { get { return pathFrame >= 0 && !hasPath; } }

		public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, destination) : 0f; } }

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			if (pathFrame < 0) pathFrame = Time.frameCount;
			return true;
		}

		internal override void EngineUpdate()
		{
			Vector3 way = destination - transform.position;
			float step = Math.Min(speed * Time.deltaTime, way.magnitude - stoppingDistance);
			if (!hasPath || step <= 0f) return;
			transform.rotation = Quaternion.LookRotation(way);
			transform.position += way.normalized * step;
		}
	}

	/// <summary>Reads a file URL; done a frame after it was asked for.</summary>
	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly string path;
		readonly int frame = Time.frameCount;
		AssetBundle bundle;

		WWW(string url) { path = url.StartsWith("file://") ? url.Substring(7) : url; }

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		public bool isDone { get { return Time.frameCount > frame; } }

		public override bool keepWaiting { get { return !isDone; } }

		public string error { get { return !isDone || File.Exists(path) ? null : "Couldn't open file " + path; } }

		public AssetBundle assetBundle
		{
			get
			{
				if (bundle == null && error == null && isDone)
					bundle = new AssetBundle { mainAsset = Host.Prefab(new GameObject(Path.GetFileNameWithoutExtension(path))) };
				return bundle;
			}
		}

		public void Dispose() { }
	}

	public class AssetBundle : Object
	{
		public Object mainAsset;

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects) Destroy(mainAsset);
		}
	}
}

namespace UnityEngine.SocialPlatforms { }

namespace UnityStandardAssets.Vehicles.Car { }
