// A stand-in for the Unity engine: it renders nothing, and holds only the members that the scripts in src/
// and the example host call, so that the scene's scripts build and run.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString ()
		{
			return string.Format ("({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public static class Mathf
	{
		public static float Sin (float f)
		{
			return (float)Math.Sin (f);
		}

		public static float Cos (float f)
		{
			return (float)Math.Cos (f);
		}
	}

	public enum TouchPhase
	{
		Began,
		Stationary
	}

	public struct Touch
	{
		public TouchPhase phase;
	}

	public static class Input
	{
		static bool mouseButton0Down;
		static int touchCountBefore;

		public static int touchCount { get; private set; }

		// The host sets the input of the frame it is about to play.
		public static void SetFrame (bool mouseButton0Down, int touchCount)
		{
			Input.mouseButton0Down = mouseButton0Down;
			touchCountBefore = Input.touchCount;
			Input.touchCount = touchCount;
		}

		// A touch that was not down in the frame before has just begun; one that was is held still.
		public static Touch GetTouch (int index)
		{
			return new Touch { phase = index < touchCountBefore ? TouchPhase.Stationary : TouchPhase.Began };
		}

		public static bool GetMouseButtonDown (int button)
		{
			return button == 0 && mouseButton0Down;
		}
	}

	public class GameObject
	{
		static readonly List<GameObject> objects = new List<GameObject> ();
		readonly List<Component> components = new List<Component> ();

		public string tag;
		public readonly Transform transform;

		public GameObject ()
		{
			objects.Add (this);
			transform = AddComponent<Transform> ();
		}

		// The newest object with the tag is found, so a scene built again stands in place of the one before.
		public static GameObject FindWithTag (string tag)
		{
			return objects.FindLast (o => o.tag == tag);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component
	{
		public Vector3 position;

		// The turn in Euler degrees, summed as it is given and not wrapped, so a whole turn reads 360.
		public Vector3 eulerAngles;

		public void Rotate (float xAngle, float yAngle, float zAngle)
		{
			eulerAngles = new Vector3 (eulerAngles.x + xAngle, eulerAngles.y + yAngle, eulerAngles.z + zAngle);
		}

		// Faces the target with +Z forward: Y turns toward it, then X tilts down to it.
		public void LookAt (Transform target)
		{
			float dx = target.position.x - position.x;
			float dy = target.position.y - position.y;
			float dz = target.position.z - position.z;
			double deg = 180 / Math.PI;
			eulerAngles = new Vector3 ((float)(-Math.Atan2 (dy, Math.Sqrt (dx * dx + dz * dz)) * deg), (float)(Math.Atan2 (dx, dz) * deg), 0f);
		}
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Animator : Component
	{
	}

	public class MonoBehaviour : Component
	{
		// What InvokeRepeating asked for, for the host to call: the method's name, its first time and its rate in seconds.
		public string invokeMethod { get; private set; }
		public float invokeTime { get; private set; }
		public float invokeRate { get; private set; }

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			invokeMethod = methodName;
			invokeTime = time;
			invokeRate = repeatRate;
		}
	}
}
