// Stand-in for Unity: input fed by the player, time, the application and its page, the cursor, sky,
// clipboard, Resources and WWW (real HTTP).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// Only these keys exist, and their numbers are not Unity's, where A is 97 and Escape 27, so
	/// casts between KeyCode and int differ.
	/// </summary>
	public enum KeyCode { None, Tab, Escape, A, C, D, O, P, S, W, X, Z, F1, LeftShift, LeftControl, LeftAlt }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
		internal static bool buttonDown, buttonUp;
		internal static float mouseX, mouseY;
		public static Vector3 mousePosition { get; internal set; } = new Vector3(400, 300, 0);

		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKey(string name) => GetKey(ToKeyCode(name));
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetMouseButtonDown(int button) => button == 0 && buttonDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && buttonUp;
		/// <summary>
		/// Only the two mouse axes read values; any other name gives 0, where Unity throws for an
		/// axis that is not set up and reads keys for axes such as Horizontal.
		/// </summary>
		public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0;

		internal static KeyCode ToKeyCode(string name) => (KeyCode)Enum.Parse(typeof(KeyCode), name, true);

		internal static void EndFrame()
		{
			down.Clear();
			foreach (KeyCode k in released) held.Remove(k);
			released.Clear();
			buttonDown = buttonUp = Engine.pointerOverUI = false;
			mouseX = mouseY = 0;
		}
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 0.02 and not scaled by timeScale, unlike Unity's deltaTime, which follows the
		/// frame and the time scale.
		/// </summary>
		public static readonly float deltaTime = 0.02f;
		internal static float time;
		internal static int frameCount;
		public static float timeScale = 1f;
	}

	public static class Application
	{
		/// <summary>
		/// Always 0, where Unity gives the index of the last level loaded.
		/// </summary>
		public static int loadedLevel => 0;

		public static void Quit()
		{
			Engine.Log.WriteLine("Application.Quit");
			Engine.QuitRequested = true;
		}

		// Loaded at the end of the frame, through the host's loader.
		public static void LoadLevel(int index)
		{
			Engine.Log.WriteLine("Application.LoadLevel " + index);
			Engine.reloadRequested = true;
		}

		public static void ExternalCall(string functionName, params object[] args)
		{
			if (Engine.ExternalCall != null) Engine.ExternalCall(functionName, args);
			else Engine.Log.WriteLine("ExternalCall " + functionName + "(" + string.Join(", ", args) + ")");
		}
	}

	public enum CursorMode { Auto }
	public enum CursorLockMode { None, Locked }

	public static class Cursor
	{
		static CursorLockMode lockMode;
		static bool shown = true;

		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) =>
			Engine.Log.WriteLine("Cursor " + (texture == null ? "default" : texture.name));

		public static CursorLockMode lockState
		{
			get => lockMode;
			set { if (value != lockMode) Engine.Log.WriteLine("Cursor lock " + value); lockMode = value; }
		}

		public static bool visible
		{
			get => shown;
			set { if (value != shown) Engine.Log.WriteLine("Cursor " + (value ? "shown" : "hidden")); shown = value; }
		}
	}

	public static class RenderSettings
	{
		static Material sky;
		public static Material skybox
		{
			get => sky;
			set { sky = value; Engine.Log.WriteLine("Skybox " + value?.name); }
		}
	}

	public static class GUIUtility
	{
		public static string systemCopyBuffer = string.Empty;
	}

	// Resources.Load: the children of the inactive root object named "Resources".
	public static class Resources
	{
		public static Object Load(string path)
		{
			GameObject root = Engine.objects.FirstOrDefault(g => g.name == "Resources" && g.transform.parent == null);
			return root?.transform.children.Select(t => t.gameObject).FirstOrDefault(g => g.name == path);
		}
	}

	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
	}

	// Real HTTP: GET, or POST of the form urlencoded. A coroutine that yields it resumes when it is done.
	public sealed class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly string url;
		readonly Task task;
		byte[] bytes = new byte[0];
		string failure;

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			task = Fetch(form);
		}

		async Task Fetch(WWWForm form)
		{
			try
			{
				using HttpResponseMessage r = form == null ? await client.GetAsync(url)
					: await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				bytes = await r.Content.ReadAsByteArrayAsync();
				if (!r.IsSuccessStatusCode) failure = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception e) { failure = e.Message; }
		}

		internal void Wait() => task.Wait();
		public string error { get { Wait(); return failure; } }
		public string text { get { Wait(); return Encoding.UTF8.GetString(bytes); } }

		// The downloaded image, named by the file at the end of its (unescaped) URL; its size is read from a PNG
		// header, else 8 x 8 as Unity gives for what it can't read.
		public Texture2D texture
		{
			get
			{
				Wait();
				bool png = bytes.Length > 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G';
				int Int(int at) => bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3];
				string file = Uri.UnescapeDataString(url);
				return new Texture2D(png ? Int(16) : 8, png ? Int(20) : 8) { name = file.Substring(file.LastIndexOf('/') + 1) };
			}
		}
	}
}
