// Stand-in for the Unity engine (UnityEngine), not Unity itself: the object model, Instantiate, the
// frame loop with the messages Unity sends, and trigger physics, so that the game's scripts run
// without the engine. Engine is the part of it that the start and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object obj) { return obj != null && !obj.destroyed; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Engine.Clone((GameObject)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake(copy);
			return copy;
		}

		public static void Destroy(Object obj) { Engine.destroys.Add(obj); }

		// The stand-in loads one scene per run, so nothing is unloaded that this would keep.
		public static void DontDestroyOnLoad(Object obj) { }

		internal Object Copy() { return (Object)MemberwiseClone(); }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (!Engine.loading && Engine.objects.Contains(this) && component is MonoBehaviour)
				Engine.Send(component, "Awake");
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name); }

		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
				Engine.Send(behaviour, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value) value.children.Add(this);
			}
		}

		public Vector3 position
		{
			get { return parent ? parent.position + localPosition : localPosition; }
			set { localPosition = parent ? value - parent.position : value; }
		}

		public Quaternion rotation
		{
			get { return parent ? parent.rotation * localRotation : localRotation; }
			set { localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value; }
		}

		// The game turns only in world space.
		public void Rotate(float x, float y, float z, Space relativeTo) { rotation = Quaternion.Euler(x, y, z) * rotation; }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		// Runs the named IEnumerator method up to its first yield, then one step a frame.
		public void StartCoroutine(string methodName)
		{
			IEnumerator routine = (IEnumerator)Engine.Send(this, methodName);
			if (routine != null && routine.MoveNext()) Engine.coroutines.Add((this, routine));
		}
	}

	public enum Space { World }

	public class HideInInspector : Attribute { }

	/// <summary>
	/// The frame loop: posted calls, Start for new behaviours, Update, coroutines, physics, LateUpdate, one OnGUI
	/// pass, then the frame's Destroys. Time advances by step each frame.
	/// </summary>
	public static class Engine
	{
		public static float step = 1.0f / 30;
		public static int frame;
		public static float clock;
		internal static bool loading;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(MonoBehaviour, IEnumerator)> coroutines;
		internal static List<Object> destroys;
		// Calls from outside the engine (a plug-in's events), made at the start of the next frame.
		internal static List<Action> posted;
		static HashSet<(Collider, Collider)> touching;

		public static IReadOnlyList<GameObject> Objects { get { return objects; } }

		/// <summary>
		/// Drops every object, builds the scene, then sends Awake to all its behaviours. Objects
		/// handed to Prefab while building stay out of the scene.
		/// </summary>
		public static void Load(Action build)
		{
			objects = new List<GameObject>();
			coroutines = new List<(MonoBehaviour, IEnumerator)>();
			destroys = new List<Object>();
			posted = new List<Action>();
			touching = new HashSet<(Collider, Collider)>();
			Input.Clear();
			GUI.drawn = new List<(string, string, Rect, string)>();
			loading = true;
			build();
			loading = false;
			foreach (GameObject o in objects.ToArray()) Wake(o);
		}

		public static GameObject Prefab(GameObject root)
		{
			objects.Remove(root);
			foreach (Transform child in root.transform.children) Prefab(child.gameObject);
			return root;
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / step); i++) Frame();
		}

		public static void Frame()
		{
			frame++;
			clock += step;
			List<Action> due = posted;
			posted = new List<Action>();
			foreach (Action call in due) call();
			foreach (MonoBehaviour behaviour in Behaviours())
				if (!behaviour.started) { behaviour.started = true; Send(behaviour, "Start"); }
			SendAll("Update");
			foreach ((MonoBehaviour owner, IEnumerator routine) in coroutines.ToArray())
				if (owner.destroyed || !routine.MoveNext()) coroutines.Remove((owner, routine));
			Physics();
			SendAll("LateUpdate");
			GUI.Begin();
			SendAll("OnGUI");
			List<Object> done = destroys;
			destroys = new List<Object>();
			foreach (Object o in done) Remove(o);
			Input.EndFrame();
		}

		public static void SendAll(string message, params object[] args)
		{
			foreach (MonoBehaviour behaviour in Behaviours())
				if (behaviour.started && !behaviour.destroyed) Send(behaviour, message, args);
		}

		static MonoBehaviour[] Behaviours()
		{
			return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
		}

		// Calls a message by reflection, private ones too; an exception is logged as Unity does.
		internal static object Send(object target, string message, params object[] args)
		{
			MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return null;
			try {
				return method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
				return null;
			}
		}

		internal static void Wake(GameObject root)
		{
			foreach (MonoBehaviour behaviour in root.components.OfType<MonoBehaviour>().ToArray())
				Send(behaviour, "Awake");
			foreach (Transform child in root.transform.children.ToArray()) Wake(child.gameObject);
		}

		/// <summary>
		/// Copies a hierarchy into the scene. Fields that point inside the original point inside
		/// the copy; the others (prefabs, assets) are kept.
		/// </summary>
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(original, map);
			foreach (Component component in map.Values.OfType<Component>())
				for (Type type = component.GetType(); type != typeof(Object); type = type.BaseType)
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						field.SetValue(component, Map(field.GetValue(component), map));
			return copy;
		}

		static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
		{
			GameObject copy = (GameObject)original.Copy();
			map[original] = copy;
			copy.components = original.components.Select(c => (Component)(map[c] = c.Copy())).ToList();
			copy.transform = (Transform)map[original.transform];
			copy.transform.children = new List<Transform>();
			objects.Add(copy);
			foreach (Transform child in original.transform.children)
				CloneTree(child.gameObject, map).transform.parent = copy.transform;
			return copy;
		}

		static object Map(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.ContainsKey(o)) return map[o];
			if (value is Object[] array) {
				Array copy = (Array)array.Clone();
				for (int i = 0; i < array.Length; i++) copy.SetValue(Map(array[i], map), i);
				return copy;
			}
			return value;
		}

		static void Remove(Object o)
		{
			if (o is GameObject gameObject) {
				foreach (Transform child in gameObject.transform.children.ToArray()) Remove(child.gameObject);
				gameObject.transform.parent = null;
				objects.Remove(gameObject);
				foreach (Component component in gameObject.components) component.destroyed = true;
			} else if (o is Component component) {
				component.gameObject.components.Remove(component);
			}
			o.destroyed = true;
		}

		/// <summary>
		/// Rigidbodies move under gravity. Colliders are boxes of their size around their position;
		/// when two first overlap and one is a trigger, each side gets OnTriggerEnter(other).
		/// </summary>
		static void Physics()
		{
			float dt = Time.deltaTime;
			foreach (Rigidbody body in objects.Select(o => o.GetComponent<Rigidbody>()).Where(b => b).ToArray()) {
				body.velocity = body.velocity + new Vector3(0, -9.81f, 0) * dt;
				body.transform.position = body.transform.position + body.velocity * dt;
				Vector3 turn = body.angularVelocity * (dt * Mathf.Rad2Deg);
				body.transform.Rotate(turn.x, turn.y, turn.z, Space.World);
			}
			Collider[] colliders = objects.SelectMany(o => o.components.OfType<Collider>()).ToArray();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider a in colliders)
				foreach (Collider b in colliders)
					if (a.isTrigger && a.gameObject != b.gameObject && (!b.isTrigger || a.GetHashCode() < b.GetHashCode()) && a.Overlaps(b)) {
						now.Add((a, b));
						if (!touching.Contains((a, b))) {
							a.gameObject.SendMessage("OnTriggerEnter", b);
							b.gameObject.SendMessage("OnTriggerEnter", a);
						}
					}
			touching = now;
		}
	}

	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;

		internal bool Overlaps(Collider other)
		{
			Vector3 d = transform.position - other.transform.position;
			Vector3 reach = (size + other.size) * 0.5f;
			return Math.Abs(d.x) < reach.x && Math.Abs(d.y) < reach.y && Math.Abs(d.z) < reach.z;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
	}

	public class CharacterController : Component
	{
		public void Move(Vector3 motion) { transform.position = transform.position + motion; }
	}
}
