// Stand-in for the Unity engine (UnityEngine): values, rendering parts, input, stored settings,
// logging, resources and web requests that the game's scripts use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public override string ToString() => $"({x:0.##}, {y:0.##})";
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		/// <summary>
		/// Unlike Unity, which clamps t to the range 0 to 1, this stub extrapolates when t lies
		/// outside it.
		/// </summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1);
		public static Color red => new Color(1, 0, 0);
		public static Color green => new Color(0, 1, 0);
		/// <summary>
		/// Here t is not clamped either, unlike Unity's Color.Lerp, which limits it to 0 to 1.
		/// </summary>
		public static Color Lerp(Color x, Color y, float t) =>
			new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
		public override string ToString() => $"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})";
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Sprite : Object { }

	public class Material
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class Camera : Behaviour
	{
		public float aspect = 16f / 9f;
		/// <summary>A screen point in pixels lies a hundredth of that away from the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + new Vector3(p.x / 100f, p.y / 100f, p.z);
	}

	public static class Input
	{
		public static Vector3 mousePosition;
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) => ints[key] = value;
		public static void DeleteAll() => ints.Clear();
	}

	public static class Application
	{
		public static void LoadLevel(string name) => Engine.LoadAtEndOfFrame(name);
		/// <summary>
		/// Only writes the address to the log, where Unity opens it in the system's browser.
		/// </summary>
		public static void OpenURL(string url) => Engine.Print("OpenURL " + url);
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Print(message?.ToString());
	}

	public static class Resources
	{
		/// <summary>One texture for each file of Resources/path, named after the file.</summary>
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (!Directory.Exists(folder)) return new Object[0];
			// The type argument is ignored and every file becomes an empty Texture2D, where Unity
			// returns only assets of the requested type.
			return Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal)
				.Select(f => (Object)new Texture2D { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, int i) => fields.Add(new KeyValuePair<string, string>(fieldName, i.ToString()));
	}

	/// <summary>A real HTTP POST of the form; error is null on a 2xx answer.</summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task request;
		public string error;
		public string text;
		public bool isDone => request.IsCompleted;

		public WWW(string url, WWWForm form)
		{
			request = Task.Run(async () =>
			{
				try
				{
					using HttpResponseMessage answer = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
					text = await answer.Content.ReadAsStringAsync();
					if (!answer.IsSuccessStatusCode) error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
				}
				catch (Exception e) { error = e.Message; }
			});
		}

		/// <summary>
		/// An empty body: in Unity, disposing a WWW aborts a download still in progress, while this
		/// request runs on.
		/// </summary>
		public void Dispose() { }
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public class HideInInspectorAttribute : Attribute { }
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Sprite sprite;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Engine.LoadAtEndOfFrame(sceneName);
	}
}
