// Stand-in for the Unity engine: values, time, input and the other small services the scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;
		public static readonly Vector2 zero = new Vector2(0, 0);

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static bool operator ==(Vector2 a, Vector2 b)
		{
			// Compares exactly, unlike Unity, which counts nearly equal vectors as equal.
			return a.x == b.x && a.y == b.y;
		}

		public static bool operator !=(Vector2 a, Vector2 b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Vector2 v && this == v;
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(x, y);
		}

		//Example: (1.0, 2.0).
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public static readonly Color white = new Color(1, 1, 1, 1);
		public static readonly Color blue = new Color(0, 0, 1, 1);
		public static readonly Color red = new Color(1, 0, 0, 1);

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		internal string Name()
		{
			return Equals(white) ? "white" : Equals(blue) ? "blue" : Equals(red) ? "red" : string.Format(CultureInfo.InvariantCulture, "RGBA({0:F2}, {1:F2}, {2:F2}, {3:F2})", r, g, b, a);
		}
	}

	public enum ScaleMode { ScaleToFit }

	public static class Mathf
	{
		//Eases toward the target as a critically damped spring that settles in about smoothTime, never moving faster than maxSpeed.
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed)
		{
			float dt = Time.deltaTime;
			float omega = 2f / smoothTime;
			float offset = current - target;
			float decay = (float)Math.Exp(-omega * dt);
			float next = target + (offset + (currentVelocity + omega * offset) * dt) * decay;
			float step = Math.Clamp(next - current, -maxSpeed * dt, maxSpeed * dt);
			currentVelocity = dt > 0 ? step / dt : 0;
			return current + step;
		}
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		//Makes the numbers that follow repeatable.
		public static int seed
		{
			// The numbers for a seed come from System.Random, so they differ from those Unity
			// gives for the same seed.
			set { random = new System.Random(value); }
		}

		//Max is excluded.
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		//Game time since the start, in seconds.
		public static float time { get; internal set; }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed size, where Unity reports the real window.
		/// </summary>
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	public static class Application
	{
		public static void Quit()
		{
			Engine.running = false;
		}
	}

	public static class Input
	{
		internal static HashSet<string> pressed = new HashSet<string>();
		internal static HashSet<string> down = new HashSet<string>();

		//The host's key press: the virtual button is down during the next frame.
		public static void Press(string buttonName)
		{
			pressed.Add(buttonName);
		}

		public static bool GetButtonDown(string buttonName)
		{
			// Any name is accepted here; Unity throws for a button not set up in its input
			// settings.
			return down.Contains(buttonName);
		}
	}
}
