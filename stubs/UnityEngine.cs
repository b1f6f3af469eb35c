// Plain stand-in for the Unity engine: only the members the scripts and the example call; no rendering, audio output or physics.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		public static void Destroy (Object obj) {
			// Removes the object at once, where Unity destroys it only after the current frame's
			// updates.
			GameObject.scene.Remove (obj as GameObject);
		}

		// A copy of the prefab with its name, tag and components, added to the scene.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject prefab = (GameObject) original;
			// Keeps the prefab's name, where Unity adds "(Clone)".
			GameObject clone = new GameObject (prefab.name) { tag = prefab.tag };
			foreach (Component c in prefab.components) {
				Component copy = (Component) c.MemberwiseClone ();
				copy.gameObject = clone;
				clone.components.Add (copy);
			}
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			GameObject.scene.Add (clone);
			return clone;
		}
	}

	public class GameObject : Object {
		public static List<GameObject> scene = new List<GameObject> ();
		public List<Component> components = new List<Component> ();
		public Transform transform = new Transform ();
		public string tag;
		public bool activeSelf = true;

		/// <summary>
		/// Does not join the scene list, unlike Unity, where a new GameObject is placed in the
		/// active scene.
		/// </summary>
		public GameObject (string name) {
			this.name = name;
		}

		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D> (); } }

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new () {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		// Calls the method of that name, public or not, on each component, with the argument where it takes one.
		public void SendMessage (string methodName, object value = null) {
			foreach (Component c in components.ToArray ()) {
				MethodInfo m = c.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m != null) {
					m.Invoke (c, m.GetParameters ().Length == 1 ? new [] { value } : null);
				}
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
	}

	public class MonoBehaviour : Component {
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource> (); } }
	}

	public class Transform {
		public Quaternion rotation;
		public Vector3 position;
	}

	public class Camera : Component {
		public float orthographicSize;
	}

	public class Collider2D : Component {
	}

	public class Rigidbody2D : Component {
		public Vector3 velocity;
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public void PlayOneShot (AudioClip clip) {
			Console.WriteLine ("sound " + clip.name);
		}
	}

	public enum TextAnchor { LowerCenter }

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 down { get { return new Vector3 (0, -1, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }

		public static Vector3 operator * (Vector3 v, float f) {
			return new Vector3 (v.x * f, v.y * f, v.z * f);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}
	}

	// Every rotation here is about z, so only that angle is kept, in degrees from 0 to 360.
	public struct Quaternion {
		public float angle;

		Quaternion (float z) {
			angle = (z % 360 + 360) % 360;
		}

		public static Quaternion identity { get { return new Quaternion (0); } }

		public static Quaternion Euler (float x, float y, float z) {
			return new Quaternion (z);
		}

		public static Quaternion AngleAxis (float angle, Vector3 axis) {
			return new Quaternion (angle * axis.z);
		}

		public static Quaternion RotateTowards (Quaternion from, Quaternion to, float maxDegreesDelta) {
			float d = (to.angle - from.angle + 540) % 360 - 180;
			return new Quaternion (Math.Abs (d) <= maxDegreesDelta ? to.angle : from.angle + Math.Sign (d) * maxDegreesDelta);
		}
	}

	public static class Time {
		public static float time, deltaTime;
	}

	public static class Input {
		public static bool tapped;

		/// <summary>
		/// Ignores the button number, unlike Unity.
		/// </summary>
		public static bool GetMouseButtonDown (int button) {
			return tapped;
		}
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static float Range (float min, float max) {
			return min + (float) random.NextDouble () * (max - min);
		}
	}

	public static class Resources {
		public static Dictionary<string, Object> prefabs = new Dictionary<string, Object> ();

		public static Object Load (string path) {
			// An unknown path throws here, where Unity returns null.
			return prefabs[path];
		}
	}
}
