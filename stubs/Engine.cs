// Stand-in for the Unity engine's player loop, and the host API driving it.
global using System;
global using System.Collections;
global using System.Collections.Generic;
global using System.Linq;
global using System.Reflection;
using System.Text;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static partial class Engine
{
	internal const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

	record Job(MonoBehaviour m, IEnumerator e, string name, float rate, int f) { public float due; }

	internal static readonly List<GameObject> all = new();
	static List<GameObject> built;
	internal static readonly List<(Object o, float due)> kills = new();
	static readonly List<Job> cos = new(), invs = new();
	static readonly Dictionary<string, (int index, Action build)> scenes = new();
	static readonly Dictionary<(Type, string), MethodInfo> methods = new();
	static string pending;
	internal static int frame;
	internal static Scene active = new() { name = "", buildIndex = -1 };
	internal static readonly List<string> gui = new();

	// Exceptions thrown by scripts: logged, and the frame goes on.
	public static readonly List<Exception> Errors = new();

	public static void AddScene(string name, int buildIndex, Action builder) => scenes[name] = (buildIndex, builder);

	public static void Frame() => Run(null);

	public static void Wait(float seconds)
	{
		for (int i = Math.Max(1, (int)Math.Round(seconds * 40)); i > 0; i--) Frame();
	}

	// The first interactable button of that name, or the n-th button of that name when n is given.
	public static void Click(string name, int n = 0)
	{
		var b = all.Where(g => g.activeInHierarchy && g.name == name).Select(g => g.GetComponent<UI.Button>())
			.Where(x => x && x.enabled && (n > 0 || x.interactable)).Skip(Math.Max(n - 1, 0)).FirstOrDefault();
		if (b && b.interactable) Run(b.onClick.Invoke);
		else Console.WriteLine("No active, interactable button " + name);
	}

	public static void Key(string name)
	{
		Input.key = name;
		Run(null);
		Input.key = null;
	}

	public static void Drag(float x0, float x1)
	{
		Mouse(x0, true, true);
		Mouse(x1, false, true);
		Mouse(x1, false, false);
	}

	static void Mouse(float x, bool down, bool held)
	{
		(Input.mousePosition, Input.down, Input.held) = (new Vector3(x, 240), down, held);
		Frame();
	}

	public static string Screen()
	{
		var sb = new StringBuilder("Scene: " + active.name + "\n");
		if (Camera.main) sb.Append("Camera at " + Camera.main.transform.position + "\n");
		foreach (var g in all.Where(x => x.activeInHierarchy))
			foreach (var c in g.comps)
			{
				string n = g.name, line = c is Behaviour b && !b.enabled ? null : c switch
				{
					UI.Text t => $"Text {n}: {t.text}",
					UI.Slider s => FormattableString.Invariant($"Slider {n}: {s.value}/{s.maxValue}"),
					UI.Image i => $"Image {n}: " + Name(i.sprite),
					UI.RawImage r => $"RawImage {n}: " + Name(r.texture),
					UI.Button u => $"Button {n} (" + (u.interactable ? "" : "not ") + "interactable)",
					SpriteRenderer s when s.sprite => $"Sprite {n} at {g.transform.position} {s.color}",
					_ => null
				};
				if (line != null) sb.Append(line + "\n");
			}
		foreach (var t in gui) sb.Append("TextField: " + t + "\n");
		return sb.ToString();
	}

	internal static string Name(Object o) => o ? o.name : "none";

	public static void Pause()
	{
		Send("OnApplicationPause", true);
		Send("OnApplicationPause", false);
	}

	public static void Quit() => Send("OnApplicationQuit", null);

	static void Send(string message, object arg)
	{
		foreach (var m in Live<MonoBehaviour>().Where(m => m.awoken)) Call(m, message, arg);
	}

	public static void Reset()
	{
		foreach (var g in all) Tree(g).ForEach(o => o.destroyed = true);
		foreach (var list in new IList[] { all, kills, cos, invs, gui, Errors }) list.Clear();
		scenes.Clear();
		built = null;
		pending = Input.key = null;
		frame = 0;
		active = new() { name = "", buildIndex = -1 };
		(Input.mousePosition, Input.down, Input.held) = (default, false, false);
		AppodealAds.Unity.Api.Appodeal.Reset();
		Social.Reset();
		PlayerPrefs.DeleteAll();
	}

	internal static List<T> Live<T>() => all.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<T>()).ToList();

	static void Each(string message, bool started = true)
	{
		foreach (var m in Live<MonoBehaviour>())
			if (!m.destroyed && m.live && m.started == started)
			{
				m.started = true;
				Call(m, message);
			}
	}

	// One frame of 1/40 s; a click runs before Update, as the UI's event system would.
	static void Run(Action click)
	{
		if (pending != null) Load(pending);
		frame++;
		Each("Start", false);
		if (click != null) Guard(click);
		Each("Update");
		foreach (var c in cos.ToArray())
			if (c.f != frame && cos.Contains(c) && (c.m.destroyed || !c.m.gameObject.activeInHierarchy || !Step(c))) cos.Remove(c);
		foreach (var i in invs.ToArray())
		{
			if (i.m.destroyed || !invs.Contains(i) || i.due > Time.time + 1e-4f) continue;
			if (i.rate > 0) i.due += i.rate;
			else invs.Remove(i);
			Call(i.m, i.name);
		}
		foreach (var a in Live<Animator>())
			if (a.enabled && a.gameObject.activeInHierarchy) a.Step();
		Each("LateUpdate");
		gui.Clear();
		Each("OnGUI");
		var due = kills.FindAll(k => k.due <= Time.time + 1e-4f);
		kills.RemoveAll(due.Contains);
		DestroyNow(due.Select(k => k.o));
		if (pending != null) Load(pending);
	}

	internal static void Register(GameObject g)
	{
		all.Add(g);
		built?.Add(g);
	}

	/// <summary>
	/// An unknown name throws here; Unity only logs an error and stays in the current scene.
	/// </summary>
	internal static void Request(string scene) =>
		pending = scenes.ContainsKey(scene) ? scene : throw new ArgumentException("No scene " + scene);

	internal static string SceneName(int index) => scenes.FirstOrDefault(s => s.Value.index == index).Key;

	static void Load(string name)
	{
		pending = null;
		DestroyNow(all.Where(g => g.transform.p is null && !g.keep).ToList());
		active = new() { name = name, buildIndex = scenes[name].index };
		built = new();
		Guard(scenes[name].build);
		var made = built;
		built = null;
		foreach (var g in made) Sync(g);
	}

	static void DestroyNow(IEnumerable<Object> objects)
	{
		var dead = objects.Where(o => o).SelectMany(o => o is GameObject g ? Tree(g) : new() { o }).Distinct().ToList();
		foreach (var m in dead.OfType<MonoBehaviour>())
		{
			if (m.live) Call(m, "OnDisable");
			if (m.awoken) Call(m, "OnDestroy");
			m.live = false;
		}
		foreach (var o in dead)
		{
			o.destroyed = true;
			if (o is GameObject g) g.transform.p?.kids.Remove(g.transform);
			else if (o is Component c) c.go.comps.Remove(c);
		}
		all.RemoveAll(g => g.destroyed);
		cos.RemoveAll(c => c.m.destroyed);
		invs.RemoveAll(i => i.m.destroyed);
	}

	static List<Object> Tree(GameObject g) =>
		g.comps.Prepend<Object>(g).Concat(g.transform.kids.SelectMany(k => Tree(k.go))).ToList();

	internal static void Sync(GameObject g)
	{
		if (built != null || g.destroyed) return;
		foreach (var m in g.comps.OfType<MonoBehaviour>().ToArray())
		{
			bool act = g.activeInHierarchy && !m.destroyed;
			if (act && !m.awoken)
			{
				m.awoken = true;
				Call(m, "Awake");
			}
			bool on = m.awoken && m.on && act && g.activeInHierarchy;
			if (on != m.live)
			{
				m.live = on;
				Call(m, on ? "OnEnable" : "OnDisable");
			}
			if (!g.activeInHierarchy) cos.RemoveAll(c => c.m == m);
		}
		foreach (var k in g.transform.kids.ToArray()) Sync(k.go);
	}

	internal static void Call(MonoBehaviour m, string name, object arg = null)
	{
		var key = (m.GetType(), name);
		if (!methods.TryGetValue(key, out var mi))
			for (var t = key.Item1; mi == null && t != typeof(MonoBehaviour); t = t.BaseType)
				methods[key] = mi = t.GetMethods(All).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
		if (mi != null) Guard(() => mi.Invoke(m, mi.GetParameters().Length == 0 ? null : new[] { arg }));
	}

	static void Guard(Action a)
	{
		try
		{
			a();
		}
		catch (Exception e)
		{
			e = e is TargetInvocationException ? e.InnerException : e;
			Errors.Add(e);
			Console.Error.WriteLine(e);
		}
	}

	internal static Coroutine StartCo(MonoBehaviour m, IEnumerator e)
	{
		var c = new Job(m, e, null, 0, frame);
		if (Step(c)) cos.Add(c);
		return new Coroutine();
	}

	/// <summary>
	/// What the coroutine yields is ignored and it resumes next frame; Unity would honor a wait
	/// such as WaitForSeconds.
	/// </summary>
	static bool Step(Job c)
	{
		bool more = false;
		Guard(() => more = c.e.MoveNext());
		return more;
	}

	internal static void AddInvoke(MonoBehaviour m, string name, float delay, float rate) =>
		invs.Add(new Job(m, null, name, rate, 0) { due = Time.time + delay });
}

public static class Time
{
	/// <summary>
	/// Time moves only with each simulated frame, by exactly 1/40 s; Unity's time follows the real
	/// clock.
	/// </summary>
	public static float time => Engine.frame / 40f;
	public static float deltaTime => 1 / 40f;
}
