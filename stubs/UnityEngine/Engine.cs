// Stand-in for the Unity engine: the frame loop that runs the scripts, and the text screen it draws.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Coroutine
		{
			internal MonoBehaviour owner;
			internal IEnumerator routine;
			internal float resumeAt;
		}

		internal class Invoke
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float next;
			internal float rate;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> destroyed = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invoke> invokes = new List<Invoke>();
		internal static readonly StringBuilder gui = new StringBuilder();
		//False once Application.Quit is called.
		public static bool running = true;
		//What the last frame drew.
		public static string screen = string.Empty;

		//Clears the scene and the engine's state, as a fresh start does.
		public static void Reset()
		{
			Network.Disconnect();
			objects.Clear();
			destroyed.Clear();
			coroutines.Clear();
			invokes.Clear();
			Input.pressed.Clear();
			Input.down.Clear();
			GUI.click = null;
			GUI.typed = null;
			Time.time = 0;
			running = true;
			screen = string.Empty;
		}

		//Runs one frame; returns whether a network event arrived in it.
		public static bool Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.down = new HashSet<string>(Input.pressed);
			Input.pressed.Clear();
			bool networkEvent = Network.Poll();
			foreach(MonoBehaviour behaviour in Behaviours())
			{
				if(!behaviour.started)
				{
					behaviour.started = true;
					behaviour.Call("Start");
				}
			}
			foreach(MonoBehaviour behaviour in Behaviours())
			{
				behaviour.Call("Update");
			}
			foreach(Invoke invoke in invokes.ToArray())
			{
				if(invoke.next <= Time.time && invokes.Contains(invoke))
				{
					invoke.next += invoke.rate;
					invoke.owner.Call(invoke.method);
				}
			}
			foreach(Coroutine coroutine in coroutines.ToArray())
			{
				if(coroutine.resumeAt <= Time.time)
				{
					coroutines.Remove(coroutine);
					Resume(coroutine);
				}
			}
			gui.Clear();
			foreach(MonoBehaviour behaviour in Behaviours())
			{
				behaviour.Call("OnGUI");
			}
			GUI.click = null;
			GUI.typed = null;
			screen = Draw();
			// Destroyed objects stay in the scene, and on this frame's screen, until after
			// drawing, when each is removed with the children found through transform.parent;
			// Unity removes them before rendering.
			while(destroyed.Count > 0)
			{
				GameObject gone = destroyed[0];
				destroyed.RemoveAt(0);
				objects.Remove(gone);
				destroyed.AddRange(objects.FindAll(o => o.transform.parent == gone.transform));
			}
			return networkEvent;
		}

		internal static void Resume(Coroutine coroutine)
		{
			try
			{
				if(!coroutine.routine.MoveNext())
				{
					return;
				}
			}
			catch(Exception e)
			{
				Console.Error.WriteLine(e);
				return;
			}
			WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
			coroutine.resumeAt = Time.time + (wait != null ? wait.seconds : 0);
			coroutines.Add(coroutine);
		}

		internal static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach(GameObject o in objects.ToArray())
			{
				foreach(Component c in o.components)
				{
					if(c is MonoBehaviour behaviour)
					{
						behaviours.Add(behaviour);
					}
				}
			}
			return behaviours;
		}

		//The scene as text: camera background, GUITexts, the board seen from above, then the GUI.
		private static string Draw()
		{
			StringBuilder s = new StringBuilder();
			foreach(GameObject o in objects)
			{
				if(o.camera != null)
				{
					s.Insert(0, "Background: " + o.camera.backgroundColor.Name() + "\n");
				}
				if(o.guiText != null && o.guiText.text.Length > 0)
				{
					s.Append(o.guiText.text).Append('\n');
				}
			}
			string[,] cells = new string[7, 7];
			foreach(GameObject o in objects)
			{
				int x = (int)Math.Round(o.transform.position.x), y = (int)Math.Round(o.transform.position.z);
				if(o.primitive != null && x >= 0 && x < 7 && y >= 0 && y < 7 && (cells[x, y] == null || o.primitive == PrimitiveType.Cylinder))
				{
					Texture texture = o.renderer.material.mainTexture;
					cells[x, y] = texture != null ? texture.name : "?";
				}
			}
			if(objects.Exists(o => o.primitive != null))
			{
				for(int y = 6; y >= 0; y--)
				{
					s.Append(y).Append(' ');
					for(int x = 0; x < 7; x++)
					{
						s.Append((cells[x, y] ?? ".").PadRight(8));
					}
					s.Append('\n');
				}
				s.Append("  0       1       2       3       4       5       6\n");
			}
			return s.Append(gui).ToString();
		}
	}
}
