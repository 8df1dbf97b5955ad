// Stand-in for the Unity engine (UnityEngine), which cannot be had here: objects, components and
// transforms. There is no parenting: a transform's local values are its own.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// This is only a null check. Unity's bool conversion also gives false for an object
		/// already destroyed, while here a destroyed object stays true.
		/// </summary>
		public static implicit operator bool(Object o) { return (object)o != null; }

		// Clones a GameObject with copies of its components, which then wake.
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			GameObject clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			clone.transform.localScale = original.transform.localScale;
			// The copies are shallow member-wise clones, so fields pointing at the original's
			// other components still point there. Unity's Instantiate redirects such references to
			// the clone's own parts.
			foreach (Component c in original.components.Where(c => !(c is Transform)))
				clone.Attach(c.Copy());
			return clone;
		}

		// The object leaves the scene at the end of the frame.
		public static void Destroy(Object obj) { Engine.destroyed.Add(obj as GameObject); }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		/// <summary>
		/// This only flips the flag. Unlike Unity, no OnEnable or OnDisable message is sent.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T AddComponent<T>() where T : Component, new() { return (T)Attach(new T()); }

		internal Component Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
			Engine.Send(c, "Awake");
			return c;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			// An undefined tag gives an empty array here, whereas Unity throws for a tag that is
			// not defined.
			return Engine.scene.Where(g => g.activeSelf && g.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool started;
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return gameObject.GetComponent<Renderer>(); } }

		internal Component Copy() {
			Component c = (Component)MemberwiseClone();
			c.started = false;
			return c;
		}
	}

	public class MonoBehaviour : Component {
		public bool enabled = true;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute {
		/// <summary>
		/// The type is ignored. Unity's AddComponent also adds the required component, which this
		/// stub never does.
		/// </summary>
		public RequireComponent(Type type) { }
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 localPosition { get { return position; } }
		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 localEulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 InverseTransformDirection(Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }

		public void LookAt(Vector3 point) {
			Vector3 d = point - position;
			if (d.magnitude > 0)
				rotation = Quaternion.Euler(-(float)Math.Asin(d.y / d.magnitude) * 180 / Mathf.PI, (float)Math.Atan2(d.x, d.z) * 180 / Mathf.PI, 0);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}

	public enum ForceMode { Acceleration }

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1;
		public Vector3 centerOfMass;
		internal Vector3 force, torque, angularVelocity;
		public void AddForce(Vector3 f) { force += f; }
		public void AddTorque(Vector3 t, ForceMode mode) { torque += t; }
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
	}

	public class Collision {
		public GameObject gameObject;
		public Vector3 relativeVelocity;
		public Transform transform { get { return gameObject.transform; } }
	}

	public class AnimationState {
		public float speed = 1, time, length;
		internal bool playing;
	}

	public class Animation : Component {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public bool isPlaying { get { return states.Values.Any(s => s.playing); } }

		public AnimationState this[string name] {
			get {
				if (!states.ContainsKey(name))
					states[name] = new AnimationState();
				return states[name];
			}
		}

		public void Play(string name) {
			foreach (AnimationState s in states.Values)
				s.playing = false;
			this[name].playing = true;
		}

		// A playing state runs by speed and stops, rewound, at either end of the clip.
		void Update() {
			foreach (AnimationState s in states.Values.Where(s => s.playing)) {
				s.time += s.speed * Time.deltaTime;
				if (s.time < 0 || s.time > s.length) {
					s.time = 0;
					s.playing = false;
				}
			}
		}
	}

	public class ParticleSystem : Component {
		public float emissionRate;
	}

	public class ParticleEmitter : Component {
		public bool emit;
	}

	public class AudioClip : Object { }

	public class AudioSource : Component {
		public float volume = 1;
		public bool mute;
		public static List<(AudioClip clip, float volume)> played = new List<(AudioClip, float)>();
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { played.Add((clip, volume)); }
	}

	public class Material {
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Bounds bounds;
		public Material material = new Material();
	}

	public class GUITexture : Component { }

	public class GUIText : Component {
		public string text;
	}

	public class Texture : Object { }

	public class Texture2D : Texture {
		/// <summary>
		/// One colour stands for the whole texture, and size and coordinates are ignored. GetPixel
		/// returns the last colour set anywhere, unlike Unity's per-pixel storage.
		/// </summary>
		Color pixel;
		public Texture2D(int width, int height) { }
		public void SetPixels(Color[] colors) { pixel = colors[0]; }
		public void SetPixel(int x, int y, Color color) { pixel = color; }
		public Color GetPixel(int x, int y) { return pixel; }
		public void Apply() { }
	}

	public class Font : Object { }

	public class TextAsset : Object {
		public string text;
	}
}
