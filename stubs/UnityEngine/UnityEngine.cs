// Stand-in for the Unity engine: only what the radio's scripts and the example call. No rendering, no sound output.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class RequireComponent : Attribute {
		/// <summary>
		/// Does nothing in this stub, while Unity adds the required component on AddComponent.
		/// </summary>
		public RequireComponent(Type type) { }
	}

	public class Component {
		public GameObject gameObject { get; internal set; }
	}

	public class MonoBehaviour : Component { }

	public class GameObject {
		public Transform transform { get; } = new Transform();
		List<Component> components = new List<Component>();

		public GameObject(string name) { }

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		// calls the method, private or not, on every component
		public void SendMessage(string methodName) {
			foreach (Component c in components) {
				c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
			}
		}
	}

	public class Transform {
		public Vector3 position;
		public Quaternion rotation;
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	}

	public struct Vector2 {
		float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public float magnitude { get { return MathF.Sqrt(x * x + y * y); } }
	}

	public struct Quaternion {
		/// <summary>
		/// Unity reports Euler angles normalised to 0–360, but here they stay exactly as given, so
		/// 630 reads back as 630.
		/// </summary>
		public Vector3 eulerAngles; //as given
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
	}

	public static class Mathf {
		public const float PI = MathF.PI;
		public static float Atan2(float y, float x) { return MathF.Atan2(y, x); }
		public static float Abs(float f) { return MathF.Abs(f); }
		public static float Log(float f) { return MathF.Log(f); }
		public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }
	}

	public static class Input {
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>(); //set by the example
		public static float GetAxis(string axisName) { return axes[axisName]; }
	}

	public static class Time {
		/// <summary>
		/// This stub keeps the value fixed in Update as well, where Unity gives the frame's time.
		/// </summary>
		public const float deltaTime = 0.02f; //Unity's fixed step
	}

	public class AudioClip {
		public string name;
		public int frequency;
		float[] data;

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, frequency = frequency, data = new float[lengthSamples] };
		}

		public bool SetData(float[] samples, int offsetSamples) {
			samples.CopyTo(data, offsetSamples);
			return true;
		}

		internal float sample(int i) { return i < data.Length ? data[i] : 0; }
	}

	public class AudioSource : Component {
		public static readonly List<AudioSource> all = new List<AudioSource>();
		public AudioClip clip;
		public float time;
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public AudioSource() { all.Add(this); }
		/// <summary>
		/// Play and Pause only flip the flag, and time never advances here, unlike a playing Unity
		/// source.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
	}

	public enum FFTWindow { Rectangular }

	public static class AudioListener {
		// a DFT of 2 x bins samples of what plays
		public static void GetSpectrumData(float[] samples, int channel, FFTWindow window) {
			int n = samples.Length * 2;
			float[] mix = new float[n];
			foreach (AudioSource s in AudioSource.all.Where(s => s.isPlaying)) {
				int start = (int)(s.time * s.clip.frequency);
				for (int i = 0; i < n; i++) {
					mix[i] += s.clip.sample(start + i) * s.volume;
				}
			}
			for (int k = 0; k < samples.Length; k++) {
				double re = 0, im = 0;
				for (int i = 0; i < n; i++) {
					re += mix[i] * Math.Cos(2 * Math.PI * k * i / n);
					im -= mix[i] * Math.Sin(2 * Math.PI * k * i / n);
				}
				samples[k] = (float)(Math.Sqrt(re * re + im * im) / n);
			}
		}
	}

	public class LineRenderer : Component {
		Vector3[] points = { };
		public int positionCount { get { return points.Length; } set { Array.Resize(ref points, value); } }
		public void SetPosition(int index, Vector3 position) { points[index] = position; }
		public Vector3 GetPosition(int index) { return points[index]; }
	}
}
