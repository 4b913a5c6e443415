using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part that a player plays: loads the prefs and the first scene, then runs the typed
/// commands (a UI or animation event, a tap, the aim, a trigger, the joystick, a look, show, prefs).
/// </summary>
public static class Host
{
	const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	public static void Start(string scene, string prefsFile)
	{
		PlayerPrefs.Load(prefsFile);
		SceneManager.Register("Menu", Scenes.BuildMenu);
		SceneManager.Register("Comic", Scenes.BuildComic);
		SceneManager.Register("LanchScreenInGame", Scenes.BuildLanchScreenInGame);
		SceneManager.Register("Island", IslandScene.Build);
		SceneManager.LoadScene(scene);
		EngineHost.Frame();
		// The game has the focus once it has started, as on a phone.
		EngineHost.SendApplicationFocus(true);
	}

	public static void Execute(string line)
	{
		string[] a = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0)
			return;
		try
		{
			switch (a[0])
			{
				// Leaving the game: it loses focus and is paused, as on a phone, then the prefs are saved.
				case "quit": EngineHost.SendApplicationFocus(false); EngineHost.SendApplicationPause(true); PlayerPrefs.Save(); break;
				case "wait": EngineHost.Wait(F(a[1])); break;
				case "tap": EngineHost.Tap(a.Length > 1 ? Obj(a[1]) : null); Settle(); break;
				case "aim":
					GameObject t = a[1] == "none" ? null : Obj(a[1]);
					EngineHost.SetAim(t, a.Length > 4 ? new Vector3(F(a[2]), F(a[3]), F(a[4])) : t ? t.transform.position : Vector3.zero);
					break;
				case "enter":
				case "leave": EngineHost.Trigger(Obj(a[1]), GameObject.FindGameObjectsWithTag("Player")[0], a[0] == "enter"); break;
				case "move": EngineHost.SetAxis("Horizontal", F(a[1])); EngineHost.SetAxis("Vertical", F(a[2])); break;
				case "look": EngineHost.Look(F(a[1]), F(a[2])); break;
				case "show": Show(a); break;
				case "prefs":
					foreach (var p in PlayerPrefs.All())
						Console.WriteLine(p.Key + " = " + Str(p.Value));
					break;
				case "scene": SceneManager.LoadScene(a[1]); Settle(); break;
				default: Call(a); break;
			}
		}
		catch (Exception e)
		{
			Console.WriteLine(e.Message);
		}
	}

	// A UI or animation event: the named method on the first component of the object that has it,
	// then one frame so that Update reacts.
	static void Call(string[] a)
	{
		GameObject go = Obj(a[0]);
		// A press on a button: its click listeners, the scene's and those the game added; a button that
		// is not interactable does nothing.
		Button b = go.GetComponent<Button>();
		if (a.Length == 2 && a[1] == "onClick" && b)
		{
			if (b.interactable && b.enabled)
				b.onClick.Invoke();
			Settle();
			return;
		}
		if (a.Length > 1)
			foreach (Component c in go.GetComponents<Component>())
				for (Type t = c.GetType(); t != null; t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(Members))
						if (m.Name == a[1] && m.GetParameters().Length == a.Length - 2)
						{
							EngineHost.Call(c, a[1], a[2..]);
							Settle();
							return;
						}
		Console.WriteLine("No method " + (a.Length > 1 ? a[1] : "") + " on " + a[0]);
	}

	// show <object>: active or not, and the texts under it; show <object> <field>: that field (or
	// property) of its first component that has it, a list or dictionary item by item.
	static void Show(string[] a)
	{
		GameObject go = EngineHost.FindActive(a[1]) ?? EngineHost.Find(a[1]) ?? throw new Exception("No object " + a[1]);
		if (a.Length < 3)
		{
			Console.WriteLine(go.name + (go.activeInHierarchy ? " active" : " inactive"));
			Texts(go.transform);
			return;
		}
		foreach (Component c in go.GetComponents<Component>())
			for (Type t = c.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(a[2], Members);
				PropertyInfo p = f == null ? t.GetProperty(a[2], Members) : null;
				if (f == null && p == null)
					continue;
				object v = f != null ? f.GetValue(c) : p.GetValue(c);
				if (v is IDictionary d)
					foreach (DictionaryEntry e in d)
						Console.WriteLine(e.Key + ": " + Str(e.Value));
				else if (v is IEnumerable l && !(v is string) && !(v is UnityEngine.Object))
				{
					int i = 0;
					foreach (object o in l)
						Console.WriteLine("[" + i++ + "] " + Str(o));
				}
				else
					Console.WriteLine(a[2] + " = " + Str(v));
				return;
			}
		Console.WriteLine("No field " + a[2] + " on " + a[1]);
	}

	static void Texts(Transform t)
	{
		Text x = t.GetComponent<Text>();
		if (x)
			Console.WriteLine("  " + t.name + (t.gameObject.activeInHierarchy ? "" : " (inactive)") + ": " + x.text);
		for (int i = 0; i < t.childCount; i++)
			Texts(t.GetChild(i));
	}

	static string Str(object v)
	{
		if (v is UnityEngine.Object o)
			return o ? o.name ?? o.GetType().Name : "null";
		// A value with no text of its own (a Color, a game's data class): its public fields.
		Type t = v?.GetType().GetMethod("ToString", Type.EmptyTypes).DeclaringType;
		if (t == typeof(object) || t == typeof(ValueType))
		{
			string s = "";
			foreach (FieldInfo f in v.GetType().GetFields())
				s += f.Name + "=" + Str(f.GetValue(v)) + " ";
			return s;
		}
		return v == null ? "null" : Convert.ToString(v, Inv);
	}

	// One frame so that Update reacts, and more while a scene was loaded, until the last one has
	// started.
	static void Settle()
	{
		for (int n = -1; n != EngineHost.sceneLoads; )
		{
			n = EngineHost.sceneLoads;
			EngineHost.Frame();
		}
	}

	static GameObject Obj(string name)
	{
		return EngineHost.FindActive(name) ?? throw new Exception("No active object " + name);
	}

	static float F(string s)
	{
		return float.Parse(s, Inv);
	}
}
