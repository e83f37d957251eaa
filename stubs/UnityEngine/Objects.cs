// Stand-in for the Unity engine: game objects, their components and the messages sent to scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		//Takes effect at the end of the frame, with the object's children.
		public static void Destroy(Object obj)
		{
			// Only a GameObject is queued; destroying a component does nothing here, whereas Unity
			// removes it from its object.
			if(obj is GameObject gameObject)
			{
				Engine.destroyed.Add(gameObject);
			}
		}
	}

	public enum PrimitiveType { Cube, Cylinder }

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal PrimitiveType? primitive;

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
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.Find(c => c is T) as T;
		}

		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public NetworkView networkView { get { return GetComponent<NetworkView>(); } }

		//Calls the named method on every behaviour of this object, whether private or not.
		public void SendMessage(string methodName, object value = null)
		{
			// A behaviour without that method is skipped silently; Unity by default reports an
			// error when no script receives the message.
			foreach(MonoBehaviour behaviour in components.FindAll(c => c is MonoBehaviour))
			{
				behaviour.Call(methodName, value);
			}
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject g = new GameObject(type.ToString());
			g.primitive = type;
			// Only a Renderer is added, where Unity's primitive also gets a mesh and a collider.
			g.AddComponent<Renderer>();
			return g;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null here, unlike Unity, which throws.
			return Engine.objects.Find(o => o.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.FindAll(o => o.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public GUIText guiText { get { return gameObject.guiText; } }
		public Camera camera { get { return gameObject.camera; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public NetworkView networkView { get { return gameObject.networkView; } }

		public void SendMessage(string methodName, object value = null)
		{
			gameObject.SendMessage(methodName, value);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		/// <summary>
		/// A plain field: setting it, or moving the parent, never changes position, unlike Unity's
		/// hierarchy.
		/// </summary>
		public Transform parent;
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class GUISkin : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Camera : Component
	{
		public Color backgroundColor;
	}

	public class GUIText : Component
	{
		public string text = string.Empty;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		//Runs the named IEnumerator method up to its first yield; the frame loop resumes it.
		public void StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = Call(methodName, value) as IEnumerator;
			if(routine != null)
			{
				Engine.Resume(new Engine.Coroutine { owner = this, routine = routine });
			}
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Invoke { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
		}

		//The script's method of that name, whether private or not.
		internal MethodInfo Method(string methodName)
		{
			return GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		//Calls a method by name as the engine does; an exception in it is logged and play goes on.
		internal object Call(string methodName, params object[] args)
		{
			MethodInfo method = Method(methodName);
			if(method == null)
			{
				return null;
			}
			ParameterInfo[] parameters = method.GetParameters();
			if(args.Length != parameters.Length)
			{
				args = parameters.Length == 0 ? new object[0] : new object[] { args.Length > 0 ? args[0] : null };
			}
			try
			{
				return method.Invoke(this, args);
			}
			catch(TargetInvocationException e)
			{
				Console.Error.WriteLine(e.InnerException);
				return null;
			}
		}
	}
}
