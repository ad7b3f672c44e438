// Stand-in for the Unity engine (UnityEngine), which can't run here: only the members this project
// calls, doing the engine's work plainly. Nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public static implicit operator bool(Object obj)
		{
			return !ReferenceEquals(obj, null);
		}
	}

	public class GameObject : Object
	{
		public string name;
		public Transform transform = new Transform();
		public bool activeSelf = true;
		List<Component> _components = new List<Component>();

		public GameObject(string newName)
		{
			name = newName;
			transform.gameObject = this;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T res = new T();
			res.gameObject = this;
			_components.Add(res);
			return res;
		}

		public Component GetComponent(Type type)
		{
			return _components.Find(type.IsInstanceOfType);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public T GetComponentInParent<T>() where T : Component
		{
			for (Transform cur = transform; cur != null; cur = cur.parent)
			{
				T res = cur.gameObject.GetComponent<T>();
				if (res != null)
					return res;
			}
			return null;
		}

		/// <summary>
		/// Returns components on inactive objects too, unlike Unity, which by default skips
		/// inactive objects here.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> res = _components.OfType<T>().ToList();
			foreach (Transform child in transform.children)
				res.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return res.ToArray();
		}

		public void SetActive(bool value)
		{
			// Only sets the flag, while Unity also calls OnDisable on the object's components when
			// deactivating it.
			activeSelf = value;
		}

		/// <summary>
		/// Calls the method of that name, private ones and those of base classes included, on each component.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach (Component cur in _components.ToArray())
			{
				for (Type tmp = cur.GetType(); tmp != null; tmp = tmp.BaseType)
				{
					MethodInfo method = tmp.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public
						| BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
					if (method != null)
					{
						method.Invoke(cur, null);
						break;
					}
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public List<Transform> children = new List<Transform>();
		Transform _parent;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				_parent = value;
				// A null parent throws here, and the old parent keeps this child, while Unity
				// detaches for null and moves the child.
				value.children.Add(this);
			}
		}
	}

	public class MonoBehaviour : Component
	{
		/// <summary>
		/// Runs the routine through at once; each WaitForSeconds counts as passed.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			while (routine.MoveNext())
			{
			}
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float time)
		{
			seconds = time;
		}
	}

	public class AudioSource : Component
	{
		public string clip;
		public bool loop;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
			Debug.Log("sound " + clip + (loop ? " plays, looped" : " plays"));
		}

		public void Stop()
		{
			isPlaying = false;
			Debug.Log("sound " + clip + " stops");
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float newX, float newY, float newZ)
		{
			x = newX;
			y = newY;
			z = newZ;
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}

		public static bool operator ==(Vector3 a, Vector3 b)
		{
			// Exact float comparison, while Unity treats nearly equal vectors as equal.
			return (a.x == b.x) && (a.y == b.y) && (a.z == b.z);
		}

		public static bool operator !=(Vector3 a, Vector3 b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return (other is Vector3) && (this == (Vector3)other);
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode();
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}
}
