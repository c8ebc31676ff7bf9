// Stand-in for the engine (UnityEngine), which can't be had here: only the members that the scripts
// call, and Engine, the scene and its frame loop. Children follow their parent's moves, not its turns.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		// Turns about z, then x, then y, as the engine does.
		public static Quaternion Euler(float x, float y, float z) => Axis(Vector3.up, y) * Axis(new Vector3(1, 0, 0), x) * Axis(Vector3.forward, z);
		static Quaternion Axis(Vector3 axis, float degrees)
		{
			float half = degrees * MathF.PI / 360, s = MathF.Sin(half);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, MathF.Cos(half));
		}
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Color
	{
		public static Color red => default;
	}

	public class HideInInspector : Attribute { }

	public class Object
	{
		public string name;

		// A copy with the original's tag and components, active even where the original is not.
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// Only the original's own components are copied, shallowly; its children are not,
			// unlike Unity, which clones the whole hierarchy.
			foreach (var c in original.components.Skip(1))
			{
				var clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			return copy;
		}

		/// <summary>
		/// Acts at once and takes only a GameObject, so a component throws on the cast; Unity also
		/// destroys components and waits until the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			var g = (GameObject)obj;
			g.SetActive(false);
			Engine.scene.Remove(g);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public void SendMessageUpwards(string methodName)
		{
			for (var t = transform; t != null; t = t.parent)
				t.gameObject.Send(methodName, null);
		}

		internal void Send(string methodName, object arg)
		{
			if (activeInHierarchy)
				foreach (var b in components.OfType<MonoBehaviour>().ToArray())
					b.Call(methodName, arg);
		}

		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
		/// <summary>
		/// A tag that is not defined gives no objects here, and FindWithTag gives null, unlike
		/// Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public new string name => gameObject.name;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) => StartCoroutine(Later(methodName, time));

		IEnumerator Later(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Call(methodName, null);
		}

		/// <summary>
		/// Routines keep running here after their object is deactivated or destroyed; Unity stops
		/// them.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);

		internal void Call(string methodName, object arg)
		{
			var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		Vector3 pos;
		Transform up;
		readonly List<Transform> children = new List<Transform>();
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			get => pos;
			set
			{
				var moved = value - pos;
				pos = value;
				foreach (var c in children)
					c.position += moved;
			}
		}

		public Transform parent
		{
			get => up;
			set
			{
				up?.children.Remove(this);
				up = value;
				up?.children.Add(this);
			}
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public void Rotate(float xAngle, float yAngle, float zAngle) => rotation *= Quaternion.Euler(xAngle, yAngle, zAngle);
		public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Collider : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
		internal Vector3 min => transform.position + center - size * 0.5f;
		internal Vector3 max => transform.position + center + size * 0.5f;
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
	}

	public class MeshRenderer : Behaviour { }

	public class Animation : Behaviour
	{
		public void Play(string animation) => Debug.Log("Animation plays " + animation);
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform => collider.transform;
	}

	public static class Physics
	{
		// The nearest box that a ray of unit direction enters within maxDistance; a box that holds the
		// origin is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			// Boxes are axis-aligned here and ignore the transform's rotation, unlike Unity's
			// BoxCollider.
			foreach (var box in Engine.Boxes())
			{
				float enter = float.NegativeInfinity, leave = float.PositiveInfinity;
				for (int i = 0; i < 3; i++)
				{
					float a = (box.min[i] - origin[i]) / direction[i], b = (box.max[i] - origin[i]) / direction[i];
					enter = Math.Max(enter, Math.Min(a, b));
					leave = Math.Min(leave, Math.Max(a, b));
				}
				if (enter > 0 && enter <= leave && enter <= maxDistance)
				{
					maxDistance = enter;
					hitInfo.collider = box;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) => ints.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => ints[key] = value;
	}

	public static class Input
	{
		// Set by the host, as a joystick would.
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		/// <summary>
		/// An axis never set gives 0 here; Unity throws for an axis not defined in its input
		/// settings.
		/// </summary>
		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform;
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	// The engine's part: the scene and its frames, each 1/64 s of game time times Time.timeScale.
	public static class Engine
	{
		public const float Frame = 1 / 64f;
		internal static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<(IEnumerator routine, double due)> routines = new List<(IEnumerator, double)>();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
		static double now;

		public static void Clear()
		{
			scene.Clear();
			routines.Clear();
			started.Clear();
			touching.Clear();
			PlayerPrefs.ints.Clear();
			Input.axes.Clear();
			Time.timeScale = 1;
			Application.platform = RuntimePlatform.LinuxPlayer;
		}

		public static void Step(float seconds)
		{
			for (int n = (int)MathF.Round(seconds / Frame); n > 0; n--)
			{
				Time.deltaTime = Frame * Time.timeScale;
				now += Time.deltaTime;
				// Only Start, Update, trigger or collision messages and coroutines run here; Unity
				// also calls Awake, OnEnable, FixedUpdate and LateUpdate, among others.
				foreach (var b in All<MonoBehaviour>())
					if (Alive(b) && started.Add(b))
						b.Call("Start", null);
				Touch();
				foreach (var b in All<MonoBehaviour>())
					if (Alive(b) && started.Contains(b))
						b.Call("Update", null);
				foreach (var r in routines.Where(r => r.due <= now).ToArray())
				{
					routines.Remove(r);
					Resume(r.routine);
				}
			}
		}

		internal static void Resume(IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((routine, now + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		static T[] All<T>() => scene.ToArray().SelectMany(g => g.components.OfType<T>()).ToArray();
		static bool Alive(Behaviour b) => b.enabled && b.gameObject.activeInHierarchy;
		internal static BoxCollider[] Boxes() => All<BoxCollider>().Where(Alive).ToArray();

		static void Touch()
		{
			// Boxes here overlap with no Rigidbody and are never pushed apart; Unity sends these
			// messages only when a Rigidbody is involved and keeps solid boxes apart.
			var boxes = Boxes();
			var current = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Length; i++)
				for (int j = i + 1; j < boxes.Length; j++)
					if (Enumerable.Range(0, 3).All(k => boxes[i].min[k] < boxes[j].max[k] && boxes[j].min[k] < boxes[i].max[k]))
						current.Add((boxes[i], boxes[j]));
			// Exits first, so a box left and another entered in one frame read in that order.
			foreach (var (a, b) in touching.Except(current))
				Send(a, b, "Exit");
			foreach (var (a, b) in current)
				Send(a, b, touching.Contains((a, b)) ? "Stay" : "Enter");
			touching = current;
		}

		// Trigger messages where either box is a trigger, else collision messages, to both objects.
		static void Send(BoxCollider a, BoxCollider b, string phase)
		{
			if (a.isTrigger || b.isTrigger)
			{
				a.gameObject.Send("OnTrigger" + phase, b);
				b.gameObject.Send("OnTrigger" + phase, a);
			}
			else if (phase != "Stay")
			{
				// No OnCollisionStay is sent here, though Unity sends it on each frame of contact.
				a.gameObject.Send("OnCollision" + phase, new Collision { gameObject = b.gameObject });
				b.gameObject.Send("OnCollision" + phase, new Collision { gameObject = a.gameObject });
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Slider : Behaviour
	{
		/// <summary>
		/// Stored as set here; Unity's Slider clamps the value to minValue..maxValue, 0 to 1 by
		/// default.
		/// </summary>
		public float value;
	}
}
