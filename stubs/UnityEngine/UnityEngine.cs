// A stand-in for the Unity engine, which no registry serves: only the members that src/ calls,
// each doing the plain thing, and what the host (example/) sets or reads. Not the engine itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public struct Vector3 {
		public float x;
		public float y;
		public float z;
		public static readonly Vector3 zero = new Vector3(0, 0, 0);

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		/// <summary>
		/// Moves current toward target by at most maxDistanceDelta, ending on target when it is nearer.
		/// </summary>
		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 toTarget = target - current;
			float distance = (float)Math.Sqrt(toTarget.x * toTarget.x + toTarget.y * toTarget.y + toTarget.z * toTarget.z);
			if (distance <= maxDistanceDelta) {
				return target;
			}
			return current + toTarget * (maxDistanceDelta / distance);
		}
	}

	public enum KeyCode { LeftArrow, RightArrow, UpArrow, Space }

	public class Object {
		public string name;
		public bool destroyed;
		public bool kept;

		public static void Destroy (Object obj) {
			obj.destroyed = true;
		}

		public static void DontDestroyOnLoad (Object target) {
			target.kept = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		public List<Component> components = new List<Component>();

		public GameObject (string name) {
			this.name = name;
			transform = (Transform)AddComponent(typeof(Transform));
		}

		public Component AddComponent (Type componentType) {
			Component component = (Component)Activator.CreateInstance(componentType);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T> () {
			return components.OfType<T>().FirstOrDefault();
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public void Translate (Vector3 translation) {
			position = position + translation;
		}
	}

	public class Behaviour : Component {}

	public class MonoBehaviour : Behaviour {}

	/// <summary>
	/// The world is one flat floor at height 0: a move that would end below it ends on it.
	/// </summary>
	public class CharacterController : Component {
		public bool isGrounded { get; private set; }

		public void Move (Vector3 motion) {
			Vector3 position = transform.position + motion;
			isGrounded = position.y <= 0;
			if (isGrounded) {
				position.y = 0;
			}
			transform.position = position;
		}
	}

	public class Animator : Behaviour {
		public string state;

		public void Play (string stateName) {
			state = stateName;
		}

		public void StopPlayback () {}
	}

	public class ControllerColliderHit {
		public GameObject gameObject;
	}

	public static class Input {
		// The host sets the keys held this frame and the frame before, by name.
		public static HashSet<string> keys = new HashSet<string>();
		public static HashSet<string> keysBefore = new HashSet<string>();
		public static string inputString = "";
		public static Vector3 mousePosition;
		public static bool mouseDown;
		static readonly string[] keyNames = { "left", "right", "up", "space" };

		public static bool GetKey (string name) {
			return keys.Contains(name);
		}

		public static bool GetKeyDown (string name) {
			return keys.Contains(name) && !keysBefore.Contains(name);
		}

		public static bool GetKeyUp (string name) {
			return !keys.Contains(name) && keysBefore.Contains(name);
		}

		public static bool GetKey (KeyCode key) {
			return GetKey(keyNames[(int)key]);
		}

		public static bool GetKeyDown (KeyCode key) {
			return GetKeyDown(keyNames[(int)key]);
		}

		public static bool GetKeyUp (KeyCode key) {
			return GetKeyUp(keyNames[(int)key]);
		}

		/// <summary>
		/// "Horizontal": +1 with right held, -1 with left, 0 with both or neither.
		/// </summary>
		public static float GetAxis (string axisName) {
			return (GetKey("right") ? 1 : 0) - (GetKey("left") ? 1 : 0);
		}

		public static bool GetMouseButtonDown (int button) {
			return button == 0 && mouseDown;
		}
	}

	public static class Time {
		public const float deltaTime = 0.02f;
	}

	public static class Application {
		// The host gives the build order, loads requestedLevel at the end of the frame and reads quitRequested.
		public static string[] levels = {};
		public static int loadedLevel;
		public static int requestedLevel = -1;
		public static bool quitRequested;

		public static string loadedLevelName {
			get { return levels[loadedLevel]; }
		}

		public static void LoadLevel (int index) {
			requestedLevel = index;
		}

		public static void LoadLevel (string name) {
			requestedLevel = Array.IndexOf(levels, name);
		}

		public static void Quit () {
			quitRequested = true;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine(message);
		}
	}

	public class Camera : Behaviour {
		public static Camera main;

		/// <summary>
		/// One world unit a pixel, from the camera's position.
		/// </summary>
		public Vector3 ScreenToWorldPoint (Vector3 position) {
			return transform.position + position;
		}
	}
}
