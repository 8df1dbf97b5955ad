// Stand-in for the Unity engine (UnityEngine), which cannot be had here: the player loop, time and a
// plain physics step. Engine is the host's handle: it holds the scene and runs one frame at a time.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime, timeSinceLevelLoad, timeScale = 1;
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}

	public static class Engine {
		public static List<GameObject> scene = new List<GameObject>();
		internal static List<GameObject> destroyed = new List<GameObject>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void NewLevel() {
			scene.Clear();
			touching.Clear();
			AudioSource.played.Clear();
			Time.timeScale = 1;
			Time.timeSinceLevelLoad = 0;
		}

		// One frame is one 0.02 s physics step; a time scale of 0 stops physics and scaled time.
		public static void RunFrame() {
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (Component c in Components().Where(c => !c.started)) {
				c.started = true;
				Send(c, "Start");
			}
			if (Time.timeScale > 0) {
				Each("FixedUpdate");
				Step();
			}
			Each("Update");
			GUI.drawn.Clear();
			Each("OnGUI");
			scene.RemoveAll(destroyed.Contains);
			destroyed.Clear();
		}

		static List<Component> Components() {
			return scene.Where(g => g.activeSelf).SelectMany(g => g.components).ToList();
		}

		// A disabled MonoBehaviour gets no FixedUpdate, Update or OnGUI.
		static void Each(string message) {
			foreach (Component c in Components().Where(c => !(c is MonoBehaviour m) || m.enabled))
				Send(c, message);
		}

		internal static void Send(Component c, string message, params object[] args) {
			MethodInfo m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
		}

		static void SendAll(GameObject g, string message, object arg) {
			foreach (Component c in g.components.ToList())
				Send(c, message, arg);
		}

		static void Step() {
			float dt = Time.deltaTime;
			foreach (Rigidbody r in Components().OfType<Rigidbody>()) {
				r.velocity += (Physics.gravity + r.force / r.mass) * dt;
				r.angularVelocity += r.torque * dt;
				r.transform.position += r.velocity * dt;
				r.transform.rotation = Quaternion.AngleAxis(r.angularVelocity.y * dt * 180 / Mathf.PI, Vector3.up) * r.transform.rotation;
				r.force = r.torque = Vector3.zero;
			}
			List<SphereCollider> colliders = Components().OfType<SphereCollider>().ToList();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
					Touch(colliders[i], colliders[j]);
		}

		// Overlapping spheres: a trigger hears of a body each step it is inside and once it leaves;
		// two solid colliders hear of each other once, on first contact. There is no response.
		static void Touch(SphereCollider a, SphereCollider b) {
			bool overlap = Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius;
			bool was = overlap ? !touching.Add((a, b)) : touching.Remove((a, b));
			if (a.isTrigger || b.isTrigger) {
				if (overlap || was) {
					SendAll(a.gameObject, overlap ? "OnTriggerStay" : "OnTriggerExit", b);
					SendAll(b.gameObject, overlap ? "OnTriggerStay" : "OnTriggerExit", a);
				}
			} else if (overlap && !was) {
				Vector3 v = Velocity(a) - Velocity(b);
				SendAll(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject, relativeVelocity = v });
				SendAll(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject, relativeVelocity = -v });
			}
		}

		static Vector3 Velocity(Collider c) {
			return c.rigidbody ? c.rigidbody.velocity : Vector3.zero;
		}
	}
}
