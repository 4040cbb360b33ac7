// Stand-in for the Unity engine, which cannot run here: the members the scripts call and a frame loop that a host
// drives. Rotations are Euler angles; a camera looks along +z, a screen point being the world's x and y.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.UI { }

namespace UnityEngine
{
	public static class Engine
	{
		public const double frameTime = 0.02;
		public static double time;
		public static List<GameObject> objects = new List<GameObject>();
		public static List<(string name, Action build)> levels = new List<(string, Action)>();
		internal static int loading = -1;
		internal static List<Timer> timers = new List<Timer>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		// A pending load, Start or Update, trigger entries, then the due invokes and coroutines.
		public static void Frame()
		{
			if (loading >= 0)
			{
				objects.Clear(); timers.Clear(); touching.Clear();
				Application.loadedLevel = loading;
				loading = -1;
				levels[Application.loadedLevel].build();
			}
			foreach (var b in Active<MonoBehaviour>())
			{
				if (!b.started)
				{
					b.started = true;
					b.Call("Start");
				}
				b.Call("Update");
			}
			var colliders = Active<Collider>();
			// Only behaviours on the trigger's own object get OnTriggerEnter, and only on the
			// frame the boxes first overlap, with no Rigidbody needed and no OnTriggerStay or
			// OnTriggerExit sent; Unity also sends the message to the other collider's object.
			foreach (var t in colliders.Where(c => c.isTrigger))
				foreach (var c in colliders.Where(c => c != t))
					if (!t.Overlaps(c.transform.position, c.size)) touching.Remove((t, c));
					else if (touching.Add((t, c)))
						foreach (var b in t.gameObject.components.OfType<MonoBehaviour>()) b.Call("OnTriggerEnter", c);
			time += frameTime * Time.timeScale;
			foreach (var t in timers.ToList())
				if (timers.Contains(t) && time >= t.due - 1e-6) t.Run();
		}

		internal static List<T> Active<T>() =>
			objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
	}

	class Timer
	{
		public MonoBehaviour owner;
		public string name;
		public IEnumerator routine;
		public double due;
		public float repeat;

		public void Run()
		{
			if (routine == null)
			{
				due += repeat;
				owner.Call(name);
			}
			else if (routine.MoveNext()) due = Engine.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
			else Engine.timers.Remove(this);
		}
	}

	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Copies only the name, active flag, local position and children, not the other
		/// components, unlike Unity, which clones every component.
		/// </summary>
		public static Object Instantiate(Object original) => ((GameObject)original).Copy(null);
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		public List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => activeSelf = value;
		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		/// <summary>
		/// A tag that no active object carries gives null here; Unity throws for a tag that is not
		/// defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

		internal GameObject Copy(Transform parent)
		{
			var o = new GameObject(parent == null ? name + "(Clone)" : name) { activeSelf = activeSelf };
			o.transform.parent = parent;
			parent?.children.Add(o.transform);
			o.transform.localPosition = transform.localPosition;
			foreach (var child in transform.children) child.gameObject.Copy(o.transform);
			return o;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public override string name => gameObject.name;
		public string tag => gameObject.tag;
		public AudioSource audio => GetComponent<AudioSource>();
		public Animation animation => GetComponent<Animation>();
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		internal object Call(string method, params object[] args) =>
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
		public void InvokeRepeating(string method, float time, float repeatRate) =>
			Engine.timers.Add(new Timer { owner = this, name = method, due = Engine.time + time, repeat = repeatRate });
		public void CancelInvoke() => Engine.timers.RemoveAll(t => t.owner == this && t.routine == null);
		public void StartCoroutine(string method) => StartCoroutine((IEnumerator)Call(method), method);
		public void StartCoroutine(IEnumerator routine) => StartCoroutine(routine, null);
		public void StopCoroutine(string method) => Engine.timers.RemoveAll(t => t.owner == this && t.routine != null && t.name == method);

		void StartCoroutine(IEnumerator routine, string method)
		{
			var t = new Timer { owner = this, name = method, routine = routine };
			Engine.timers.Add(t);
			t.Run();
		}
	}

	public class Transform : Component
	{
		public Transform parent;
		public List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 rotation;

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Vector3 position
		{
			// Adds the parents' local positions only, ignoring their rotation and scale, which
			// Unity applies.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}
		/// <summary>
		/// Adds the angles to the stored Euler angles, where Unity composes them as a rotation in
		/// local space.
		/// </summary>
		public void Rotate(float x, float y, float z) => rotation = rotation + new Vector3(x, y, z);
	}

	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;

		internal bool Overlaps(Vector3 center, Vector3 extent)
		{
			var p = transform.position;
			return Math.Abs(p.x - center.x) * 2 < size.x + extent.x && Math.Abs(p.y - center.y) * 2 < size.y + extent.y
				&& Math.Abs(p.z - center.z) * 2 < size.z + extent.z;
		}
	}

	public class Camera : Component
	{
		public Ray ScreenPointToRay(Vector2 point) => new Ray { origin = new Vector3(point.x, point.y, 0) };
	}

	public struct Ray { public Vector3 origin; }

	public struct RaycastHit { public Collider collider; }

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			var under = Engine.Active<Collider>().Where(c => c.Overlaps(ray.origin, new Vector3(0, 0, float.PositiveInfinity)));
			hit = new RaycastHit { collider = under.OrderBy(c => c.transform.position.z).FirstOrDefault() };
			return hit.collider != null;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch { public Vector2 position; public TouchPhase phase; }

	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
	}

	public static class Application
	{
		public static int loadedLevel;
		public static string loadedLevelName => Engine.levels[loadedLevel].name;
		public static void LoadLevel(int index) => Engine.loading = index;
		public static void LoadLevel(string name) => LoadLevel(Engine.levels.FindIndex(l => l.name == name));
	}

	public static class Resources
	{
		public static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static Object Load(string path) => assets[path];
	}

	public static class PlayerPrefs
	{
		public static SortedDictionary<string, object> prefs = new SortedDictionary<string, object>();
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void SetFloat(string key, float value) => prefs[key] = value;
		public static void SetString(string key, string value) => prefs[key] = value;
		public static int GetInt(string key) => prefs.GetValueOrDefault(key) is int value ? value : 0;
		public static float GetFloat(string key) => prefs.GetValueOrDefault(key) is float value ? value : 0;
		public static string GetString(string key) => prefs.GetValueOrDefault(key) as string ?? "";
	}

	public static class Time { public static float timeScale = 1; }

	public class WaitForSeconds { public float seconds; public WaitForSeconds(float seconds) => this.seconds = seconds; }

	public class TextMesh : Component { public string text = ""; }

	public class SpriteRenderer : Component { public Color color = new Color(1, 1, 1, 1); }

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public string played;
		public void PlayOneShot(AudioClip clip) => played = clip.name;
		public void Stop() => played = "stopped";
	}

	public static class AudioListener { public static bool pause; }

	public class Animation : Component
	{
		public string played;
		public void Play() => played = "default";
		public void Play(string animation) => played = animation;
	}

	public enum ScreenOrientation { Unknown, AutoRotation }

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Screen
	{
		public static ScreenOrientation orientation;
		public static int sleepTimeout;
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Vector2 { public float x, y; }

	public struct Vector4 { }

	public struct Color32 { }

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
	}

	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	public class HideInInspector : Attribute { }
}
