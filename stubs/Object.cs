// Stand-in for the Unity engine's objects, components and transforms.
namespace UnityEngine;

public class Object
{
	string _name = "";
	internal bool destroyed;

	public virtual string name { get => _name; set => _name = value; }

	public override string ToString() => $"{name} ({GetType().FullName})";

	// A destroyed object equals null and is false.
	public static bool operator ==(Object a, Object b) => a ? b && ReferenceEquals(a, b) : !b;
	public static bool operator !=(Object a, Object b) => !(a == b);
	public static implicit operator bool(Object o) => o is not null && !o.destroyed;

	public static void Destroy(Object obj, float t = 0) => Engine.kills.Add((obj, Time.time + t));

	public static void DontDestroyOnLoad(Object target)
	{
		var t = (target as GameObject ?? (target as Component)?.gameObject)?.transform;
		while (t?.p is not null) t = t.p;
		if (t is not null) t.go.keep = true;
	}

	public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, null);
	public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Clone(original, parent, null);
	public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
		Engine.Clone(original, null, (position, rotation));
}

public sealed class GameObject : Object
{
	internal readonly List<Component> comps = new();
	internal bool active = true, keep;

	public Transform transform { get; }

	public GameObject(string name, params Type[] components)
		: this(name, components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform())
	{
		foreach (var t in components.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(t);
	}

	internal GameObject(string name, Transform tr)
	{
		this.name = name;
		transform = Attach(tr);
		Engine.Register(this);
	}

	internal T Attach<T>(T c) where T : Component
	{
		c.go = this;
		comps.Add(c);
		return c;
	}

	public bool activeSelf => active;
	public bool activeInHierarchy => active && !destroyed && (transform.p is null || transform.p.go.activeInHierarchy);

	public void SetActive(bool value)
	{
		if (active == value) return;
		active = value;
		Engine.Sync(this);
	}

	public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

	/// <summary>
	/// DisallowMultipleComponent is not checked, so a second copy is always added; Unity refuses
	/// it.
	/// </summary>
	public Component AddComponent(Type type)
	{
		var c = Attach((Component)Activator.CreateInstance(type, true));
		Engine.Fill(c, 0);
		Engine.Sync(this);
		return c;
	}

	IEnumerable<T> Found<T>(bool deep)
	{
		IEnumerable<T> own = !deep || activeInHierarchy ? comps.Where(c => !c.destroyed).OfType<T>() : [];
		return deep ? own.Concat(transform.kids.ToArray().SelectMany(k => k.go.Found<T>(true))) : own;
	}

	public T GetComponent<T>() => Found<T>(false).FirstOrDefault();
	public T[] GetComponents<T>() => Found<T>(false).ToArray();
	public T GetComponentInChildren<T>() => Found<T>(true).FirstOrDefault();
	public T[] GetComponentsInChildren<T>() => Found<T>(true).ToArray();

	/// <summary>
	/// Inactive objects are searched too; Unity's default GetComponentInParent skips components on
	/// inactive objects.
	/// </summary>
	public T GetComponentInParent<T>() =>
		GetComponent<T>() is T c ? c : transform.p is null ? default : transform.p.go.GetComponentInParent<T>();

	/// <summary>
	/// A message no script handles is skipped silently; Unity's default RequireReceiver option logs
	/// an error.
	/// </summary>
	public void SendMessage(string methodName, object value = null)
	{
		foreach (var m in comps.OfType<MonoBehaviour>().ToArray()) Engine.Call(m, methodName, value);
	}
}

public class Component : Object
{
	internal GameObject go;

	public GameObject gameObject => go;
	public Transform transform => go.transform;
	public override string name { get => go.name; set => go.name = value; }

	public T GetComponent<T>() => go.GetComponent<T>();
	public T[] GetComponents<T>() => go.GetComponents<T>();
	public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
	public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
	public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
	public void SendMessage(string methodName, object value = null) => go.SendMessage(methodName, value);
}

public class Transform : Component
{
	internal Transform p;
	internal readonly List<Transform> kids = new();
	public Vector3 localPosition;
	public Quaternion localRotation = Quaternion.identity;

	public Vector3 position
	{
		// There is no scale, so positions ignore it, unlike Unity.
		get => p is null ? localPosition : p.position + p.rotation * localPosition;
		set => localPosition = p is null ? value : Quaternion.Inverse(p.rotation) * (value - p.position);
	}

	public Quaternion rotation
	{
		get => p is null ? localRotation : p.rotation * localRotation;
		set => localRotation = p is null ? value : Quaternion.Inverse(p.rotation) * value;
	}

	public Transform parent { get => p; set => SetParent(value); }
	public int childCount => kids.Count;
	public Transform GetChild(int index) => kids[index];
	public Vector3 right => rotation * Vector3.right;

	// In local space: the vector is turned by the rotation.
	public void Translate(Vector3 translation) => position += rotation * translation;

	public void SetParent(Transform parent)
	{
		var (pos, rot) = (position, rotation);
		Link(parent);
		(position, rotation) = (pos, rot);
		Engine.Sync(go);
	}

	internal void Link(Transform parent)
	{
		p?.kids.Remove(this);
		p = parent;
		parent?.kids.Add(this);
	}
}

public class RectTransform : Transform { }

public class Behaviour : Component
{
	internal bool on = true;

	public bool enabled
	{
		get => on;
		set
		{
			on = value;
			Engine.Sync(go);
		}
	}
}

public class MonoBehaviour : Behaviour
{
	internal bool awoken, live, started;

	public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCo(this, routine);
	public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1);
	public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
}

public sealed class Coroutine { }

public sealed class WaitForFixedUpdate { }

public class ScriptableObject : Object
{
	public static T CreateInstance<T>() where T : ScriptableObject
	{
		var o = (T)Activator.CreateInstance(typeof(T), true);
		Engine.Fill(o, 0);
		return o;
	}
}
