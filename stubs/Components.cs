// Stand-in for the Unity engine's components, assets, input and GUI.
namespace UnityEngine;

public class Camera : Behaviour
{
	public float orthographicSize = 5;
	/// <summary>
	/// Fixed at 800 by 480; Unity derives the aspect from the screen or viewport.
	/// </summary>
	public float aspect => 800 / 480f;

	/// <summary>
	/// The first enabled camera on an active object; Unity returns the first enabled camera tagged
	/// MainCamera.
	/// </summary>
	public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.enabled);

	public Vector3 ScreenToWorldPoint(Vector3 p)
	{
		var c = transform.position;
		return new(c.x + (p.x / 800 - 0.5f) * 2 * orthographicSize * aspect, c.y + (p.y / 480 - 0.5f) * 2 * orthographicSize, p.z);
	}
}

public class SpriteRenderer : Behaviour
{
	public Sprite sprite;
	public Color color = Color.white;
}

public class Sprite : Object { }

public class Texture2D : Object
{
	public Texture2D() { }
	public Texture2D(int width, int height) { }
}

public class AudioClip : Object { }

public class TextAsset : Object
{
	public string text = "";
}

public class AudioSource : Behaviour
{
	public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) =>
		Console.WriteLine("Sound: " + Engine.Name(clip) + " at " + position);
}

public class AnimationEvent
{
	public float time;
	public string functionName;
	public int intParameter;

	public AnimationEvent(float time, string functionName, int intParameter = 0) =>
		(this.time, this.functionName, this.intParameter) = (time, functionName, intParameter);
}

public class Animator : Behaviour
{
	class Clip { public float length; public AnimationEvent[] events; }

	Dictionary<string, object> parameters = new();
	Dictionary<string, Clip> clips = new();
	Dictionary<string, float> playing = new();
	List<string> again = new();

	// Scene data: the length and events of the clip that a trigger plays.
	public void AddClip(string trigger, float length, params AnimationEvent[] events) =>
		clips[trigger] = new Clip { length = length, events = events };

	public void SetFloat(string name, float value) => parameters[name] = value;
	public void SetBool(string name, bool value) => parameters[name] = value;

	public void SetTrigger(string name)
	{
		parameters[name] = true;
		if (!clips.ContainsKey(name)) return;
		if (!playing.ContainsKey(name)) playing[name] = 0;
		else if (!again.Contains(name)) again.Add(name);
	}

	internal void Step()
	{
		foreach (var n in playing.Keys.ToList())
		{
			if (destroyed || !playing.TryGetValue(n, out float prev)) return;
			float now = playing[n] = prev + Time.deltaTime;
			foreach (var e in clips[n].events)
				if ((prev == 0 || e.time > prev + 1e-4f) && e.time <= now + 1e-4f && !destroyed)
					gameObject.SendMessage(e.functionName, e.intParameter);
			if (now + 1e-4f < clips[n].length) continue;
			playing.Remove(n);
			if (again.Remove(n)) playing[n] = 0;
		}
	}
}

public enum KeyCode { Escape }

public static class Input
{
	internal static string key;
	internal static bool down, held;

	public static Vector3 mousePosition { get; internal set; }
	public static bool anyKeyDown => key != null || down;
	public static bool GetKeyDown(KeyCode k) => k.ToString() == key;
	public static bool GetMouseButtonDown(int button) => button == 0 && down;
	public static bool GetMouseButton(int button) => button == 0 && held;
}

public static class GUI
{
	/// <summary>
	/// Returns the text unchanged, so nothing can be typed; Unity returns the edited text.
	/// </summary>
	public static string TextField(Rect position, string text)
	{
		Engine.gui.Add(text);
		return text;
	}
}

public sealed class SerializeField : Attribute { }
public sealed class HideInInspector : Attribute { }
public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
public sealed class DisallowMultipleComponent : Attribute { }
