// Stand-in for Unity's player window: the person's mouse, keyboard and clicks on the UI come as typed
// commands, one a line, and `tree` prints what the scene would show.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class PlayerConsole
	{
		static readonly CultureInfo inv = CultureInfo.InvariantCulture;

		public static void Run(TextReader input)
		{
			string line;
			Engine.QuitRequested = false;
			while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
			{
				try { Execute(line.Trim()); }
				catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is OverflowException)
				{ Engine.Log.WriteLine("? " + line + ": " + e.Message); }
			}
		}

		static void Frames(int n)
		{
			for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Frame();
		}

		static void Execute(string line)
		{
			if (line.Length == 0 || line.StartsWith("#")) return;
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			string Rest(int from) => string.Join(" ", line.Split(' ', from + 1, StringSplitOptions.RemoveEmptyEntries).Skip(from));
			switch (w[0])
			{
				case "frame": Frames(w.Length > 1 ? int.Parse(w[1]) : 1); break;
				case "wait": Frames((int)Math.Round(float.Parse(w[1], inv) / Time.deltaTime)); break;
				case "mouse": MoveMouse(w, 1); break;
				case "click":
					MoveMouse(w, 1);
					Input.buttonDown = true; Frames(1);
					Input.buttonUp = true; Frames(1);
					break;
				case "down": Input.buttonDown = true; Frames(1); break;
				case "up": Input.buttonUp = true; Frames(1); break;
				case "drag":
					for (int i = 0, n = w.Length > 3 ? int.Parse(w[3]) : 1; i < n; i++)
					{
						Input.mouseX = float.Parse(w[1], inv);
						Input.mouseY = float.Parse(w[2], inv);
						Frames(1);
					}
					break;
				case "key":
					foreach (KeyCode k in w.Skip(1).Select(Input.ToKeyCode).Where(k => !Input.held.Contains(k)))
					{
						Input.held.Add(k); Input.down.Add(k); Input.released.Add(k);
					}
					Frames(1);
					break;
				case "hold": Input.held.Add(Input.ToKeyCode(w[1])); Input.down.Add(Input.ToKeyCode(w[1])); break;
				case "release": Input.held.Remove(Input.ToKeyCode(w[1])); break;
				case "type":
					GameObject field = Find(w[1], g => g.GetComponent<InputField>() != null);
					if (field == null) return;
					EventSystem.current?.SetSelectedGameObject(field, null);
					field.GetComponent<InputField>().text = Rest(2);
					break;
				case "press":
					Engine.pointerOverUI = Input.buttonDown = true; Frames(1);
					Invoke(w, Rest(3), false);
					break;
				case "send": Invoke(w, Rest(3), true); break;
				case "clipboard": GUIUtility.systemCopyBuffer = Rest(1); break;
				case "tree":
					foreach (GameObject g in w.Length > 1 ? new[] { Find(w[1]) }.Where(g => g != null) : Engine.Roots.ToList()) Tree(g, "");
					break;
				case "quit": Engine.QuitRequested = true; break;
				default: Engine.Log.WriteLine("? unknown command " + w[0]); break;
			}
		}

		// The object of that name: one that fits first, then an active one, then the newest.
		static GameObject Find(string name, Func<GameObject, bool> fits = null)
		{
			// Unlike Unity's GameObject.Find, which returns only active objects, this lookup can
			// return an inactive one. Each same-named object scores 2 if it fits and 1 if it is
			// active in the hierarchy, so an inactive fitting object (2) beats an active
			// non-fitting one (1). Ties go to the highest index in Engine.objects, and no match
			// logs a line and gives null.
			GameObject found = Engine.objects.Select((g, i) => (g, i)).Where(p => p.g.name == name)
				.OrderByDescending(p => (fits == null || fits(p.g) ? 2 : 0) + (p.g.activeInHierarchy ? 1 : 0))
				.ThenByDescending(p => p.i).Select(p => p.g).FirstOrDefault();
			if (found == null) Engine.Log.WriteLine("? no object " + name);
			return found;
		}

		static void MoveMouse(string[] w, int at)
		{
			if (w.Length > at + 1) Input.mousePosition = new Vector3(float.Parse(w[at], inv), float.Parse(w[at + 1], inv), 0);
			else if (w.Length > at && Find(w[at]) is GameObject g)
			{
				Vector3 p = Camera.main.WorldToScreenPoint(g.transform.position);
				Input.mousePosition = new Vector3(p.x, p.y, 0);
			}
		}

		// METHOD on the object's components, its argument read as the parameter's type.
		static void Invoke(string[] w, string arg, bool sendMessage)
		{
			int count = w.Length > 3 ? 1 : 0;
			MethodInfo Method(Component c) => Engine.FindMethod(c.GetType(), w[2], count);
			GameObject g = Find(w[1], o => o.components.Any(c => Method(c) != null));
			Component target = g?.components.FirstOrDefault(c => Method(c) != null);
			if (target == null) { if (g != null) Engine.Log.WriteLine("? " + w[1] + " has no " + w[2]); return; }
			MethodInfo method = Method(target);
			object[] args = count == 0 ? new object[0] : new[] { Parse(arg, method.GetParameters()[0].ParameterType) };
			if (sendMessage) g.SendMessage(w[2], count == 0 ? null : args[0]);
			else Engine.Call(target, method, args);
		}

		static object Parse(string arg, Type type)
		{
			if (type == typeof(string)) return arg;
			if (type == typeof(bool)) return bool.Parse(arg);
			if (type == typeof(int)) return int.Parse(arg, inv);
			if (type == typeof(float)) return float.Parse(arg, inv);
			GameObject g = Find(arg);
			return type == typeof(GameObject) ? g : g?.GetComponent(type);
		}

		static void Tree(GameObject g, string indent)
		{
			Transform t = g.transform;
			Engine.Log.WriteLine($"{indent}{g.name}{(g.activeSelf ? "" : " [inactive]")}{(g.tag == "Untagged" ? "" : " tag " + g.tag)} pos {t.localPosition} rot {t.localEulerAngles} scale {t.localScale}");
			foreach (string d in g.components.Select(c => c.Describe()).Where(d => d != null)) Engine.Log.WriteLine(indent + "  - " + d);
			foreach (Transform child in t) Tree(child.gameObject, indent + "  ");
		}
	}
}
