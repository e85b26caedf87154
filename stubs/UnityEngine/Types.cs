// Stand-in for the Unity engine's value types and static services (Vector3, Time, Input, Debug,
// Application, PlayerPrefs, Random, ...), as far as the game's scripts use them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) : this(x, y, 0f) { }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

		/// <summary>Plain: moves the fraction t of the way in a straight line, with no arc.</summary>
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:0.####}, {1:0.####}, {2:0.####})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity { get { return new Quaternion { w = 1f }; } }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", r, g, b, a); }
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public enum KeyCode { A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	public static class Input
	{
		/// <summary>True in the one frame after the host pressed the key.</summary>
		public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		/// <summary>An int from min up to, not including, max.</summary>
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Debug
	{
		public static void Log(object message) { Write(Convert.ToString(message, CultureInfo.InvariantCulture)); }

		/// <summary>As Unity's console shows an exception a script threw: its type, message and place.</summary>
		public static void LogException(Exception exception)
		{
			var at = exception.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
			var line = exception.GetType().Name + ": " + exception.Message + (at == null ? "" : " (" + at + ")");
			Engine.errors.Add(line);
			Write(line);
		}

		static void Write(string line)
		{
			Engine.log.Add(line);
			Console.WriteLine(line);
		}
	}

	public static class Application
	{
		public static void LoadLevel(string name) { Engine.Load(name); }
	}

	/// <summary>Preferences kept in a file (path), so that they outlive the program. A missing key reads "", 0, 0f.</summary>
	public static class PlayerPrefs
	{
		public static string path = "playerprefs.txt";
		internal static Dictionary<string, object> values;
		static string loadedFrom;

		static Dictionary<string, object> Values()
		{
			if (values != null && loadedFrom == path) return values;
			loadedFrom = path;
			values = new Dictionary<string, object>();
			if (File.Exists(path))
				foreach (var line in File.ReadAllLines(path))
				{
					var part = line.Split('\t');
					values[part[0]] = part[1] == "i" ? int.Parse(part[2], CultureInfo.InvariantCulture)
						: part[1] == "f" ? float.Parse(part[2], CultureInfo.InvariantCulture) : (object)part[2];
				}
			return values;
		}

		static void Set(string key, object value)
		{
			Values()[key] = value;
			// Rewrites the whole file on every set, while Unity writes preferences to disk only on
			// PlayerPrefs.Save or when the application quits.
			File.WriteAllLines(path, values.Select(v => v.Key + "\t" + (v.Value is int ? "i" : v.Value is float ? "f" : "s") + "\t"
				+ Convert.ToString(v.Value, CultureInfo.InvariantCulture)));
		}

		static T Get<T>(string key, T missing) { return Values().TryGetValue(key, out var v) && v is T t ? t : missing; }

		public static void SetString(string key, string value) { Set(key, value); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static string GetString(string key) { return Get(key, ""); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key) { return Get(key, 0f); }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored, so AddComponent here never adds the required component, while Unity
		/// adds it along with the component that needs it.
		/// </summary>
		public RequireComponent(Type requiredComponent) { }
	}
}
