// Stand-in for the Unity player loop: the loaded scene's objects, one frame of 1/60 s (Awake,
// Start, Update, coroutines, then a plain physics step) and scene loading by registered builders.
// The start (example/) drives it; it is not part of Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float resumeAt;
		}

		internal static readonly List<GameObject> Objects = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string pending;
		public static bool Quit;

		public static void Register(string scene, Action build) => scenes[scene] = build;

		/// <summary>Destroys the objects of the loaded scene and builds the named one.</summary>
		public static void Load(string scene)
		{
			pending = null;
			Objects.ForEach(o => o.destroyed = true);
			Objects.Clear();
			routines.Clear();
			contacts.Clear();
			scenes[scene]();
		}

		public static void Run(float seconds)
		{
			for (int frame = (int)Math.Round(seconds * 60); frame > 0 && !Quit; frame--)
				Frame();
		}

		public static void Frame()
		{
			Time.unscaledDeltaTime = 1f / 60;
			Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
			Time.time += Time.deltaTime;

			List<MonoBehaviour> live = Live<MonoBehaviour>();
			foreach (MonoBehaviour behaviour in live)
				if (!behaviour.awoken && behaviour.gameObject.activeInHierarchy)
				{
					behaviour.awoken = true;
					Call(behaviour, "Awake", null);
				}
			foreach (MonoBehaviour behaviour in live)
				if (!behaviour.started && Runs(behaviour))
				{
					behaviour.started = true;
					Call(behaviour, "Start", null);
				}
			foreach (MonoBehaviour behaviour in live)
				if (behaviour.started && Runs(behaviour))
					Call(behaviour, "Update", null);

			// WaitForSeconds counts scaled time; a coroutine ends with its object destroyed or deactivated.
			foreach (Routine routine in routines.ToList())
			{
				if (routine.owner == null || !routine.owner.gameObject.activeInHierarchy)
					routines.Remove(routine);
				else if (Time.time >= routine.resumeAt - 0.001f)
					Step(routine);
			}

			Physics();
			if (pending != null)
				Load(pending);
		}

		static bool Runs(MonoBehaviour behaviour) => behaviour.enabled && behaviour.gameObject.activeInHierarchy;

		static List<T> Live<T>() => Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToList();

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine { owner = owner, body = body };
			routines.Add(routine);
			Step(routine);
		}

		static void Step(Routine routine)
		{
			if (routine.body.MoveNext())
				routine.resumeAt = Time.time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
			else
				routines.Remove(routine);
		}

		static MethodInfo Method(Type type, string methodName)
		{
			for (; type != null; type = type.BaseType)
				if (type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) is MethodInfo method)
					return method;
			return null;
		}

		/// <summary>Calls the method of that name, private ones too; the value is passed only where the method takes one.</summary>
		internal static object Call(MonoBehaviour target, string methodName, object value)
		{
			MethodInfo method = Method(target.GetType(), methodName);
			return method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
		}

		/// <summary>Sends the message to every script on the object; true when one of them has the method.</summary>
		internal static bool Send(GameObject target, string methodName, object value)
		{
			bool received = false;
			foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList())
			{
				received |= Method(behaviour.GetType(), methodName) != null;
				Call(behaviour, methodName, value);
			}
			return received;
		}

		/// <summary>
		/// Moves every body by its velocity (not one with all constraints frozen), gravity added where
		/// useGravity; checks each gravity body's colliders against the others as boxes touching within
		/// 0.01, sends the enter messages of new contacts and sets a body that comes down on a solid box
		/// to rest on its top.
		/// </summary>
		static void Physics()
		{
			List<Rigidbody> bodies = Live<Rigidbody>();
			List<BoxCollider> colliders = Live<BoxCollider>().Where(c => c.enabled).ToList();
			foreach (Rigidbody body in bodies)
			{
				if (body.useGravity)
					body.velocity.y -= 9.81f * Time.deltaTime;
				if (body.constraints != RigidbodyConstraints.FreezeAll)
					body.transform.position += body.velocity * Time.deltaTime;
			}

			HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
			foreach (Rigidbody body in bodies.Where(b => b.useGravity))
				foreach (BoxCollider own in colliders.Where(c => BodyOf(c) == body))
					foreach (BoxCollider other in colliders.Where(c => BodyOf(c) != body && !(own.isTrigger && c.isTrigger) && Touch(own, c)))
					{
						if (touching.Add((own, other)) && !contacts.Contains((own, other)))
							Enter(own, other);
						float top = Center(other).y + other.size.y / 2;
						if (!own.isTrigger && !other.isTrigger && Center(own).y > top)
						{
							body.transform.position += new Vector3(0, top - (Center(own).y - own.size.y / 2), 0);
							body.velocity.y = Math.Max(body.velocity.y, 0);
						}
					}
			contacts.Clear();
			contacts.UnionWith(touching);
		}

		static Vector3 Center(BoxCollider box) => box.transform.position + box.center;

		static bool Touch(BoxCollider a, BoxCollider b)
		{
			Vector3 gap = Center(a) - Center(b);
			return Math.Abs(gap.x) <= (a.size.x + b.size.x) / 2 + 0.01f
				&& Math.Abs(gap.y) <= (a.size.y + b.size.y) / 2 + 0.01f
				&& Math.Abs(gap.z) <= (a.size.z + b.size.z) / 2 + 0.01f;
		}

		static Rigidbody BodyOf(Collider collider)
		{
			for (Transform t = collider.transform; t != null; t = t.parent)
				if (t.GetComponent<Rigidbody>() is Rigidbody body)
					return body;
			return null;
		}

		static void Enter(BoxCollider a, BoxCollider b)
		{
			bool trigger = a.isTrigger || b.isTrigger;
			foreach ((BoxCollider self, BoxCollider other) in new[] { (a, b), (b, a) })
			{
				object message = trigger ? other : new Collision { gameObject = other.gameObject };
				string name = trigger ? "OnTriggerEnter" : "OnCollisionEnter";
				Send(self.gameObject, name, message);
				GameObject body = BodyOf(self)?.gameObject;
				if (body != null && body != self.gameObject)
					Send(body, name, message);
			}
		}
	}
}
