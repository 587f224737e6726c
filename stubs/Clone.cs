// Stand-in for the Unity engine's serializer: clones, empty fields, scene data.
namespace UnityEngine;

public static partial class Engine
{
	static readonly Type[] Bases = { typeof(MonoBehaviour), typeof(Behaviour), typeof(Component), typeof(Transform), typeof(RectTransform) };

	internal static T Clone<T>(T original, Transform parent, (Vector3, Quaternion)? at) where T : Object
	{
		var src = original as GameObject ?? (original as Component)?.gameObject;
		var map = new Dictionary<Object, Object>();
		var root = Copy(src, map);
		root.name = src.name + "(Clone)";
		// The clone is always made active, even from an inactive original; Unity's Instantiate
		// keeps the original's active state.
		root.active = true;
		foreach (var (from, to) in map)
			if (to is Component c) CopyFields((Component)from, c, map);
		if (at != null) (root.transform.localPosition, root.transform.localRotation) = at.Value;
		root.transform.Link(parent);
		Sync(root);
		return (T)map[original];
	}

	static GameObject Copy(GameObject g, Dictionary<Object, Object> map)
	{
		var n = new GameObject(g.name, (Transform)Activator.CreateInstance(g.transform.GetType())) { active = g.active };
		map[g] = n;
		map[g.transform] = n.transform;
		foreach (var c in g.comps.Where(c => c is not Transform))
			map[c] = n.Attach((Component)Activator.CreateInstance(c.GetType(), true));
		foreach (var k in g.transform.kids) Copy(k.go, map).transform.Link(n.transform);
		return n;
	}

	static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
	{
		if (to is Transform tr) (tr.localPosition, tr.localRotation) = (from.transform.localPosition, from.transform.localRotation);
		if (to is Behaviour b) b.on = ((Behaviour)from).on;
		// Every field declared below the engine base classes is copied, private and
		// [NonSerialized] ones too; Unity's Instantiate copies only serialized fields.
		for (var t = from.GetType(); !Bases.Contains(t); t = t.BaseType)
			foreach (var f in t.GetFields(All)) f.SetValue(to, Dup(f.GetValue(from), map, 0));
	}

	static object Dup(object v, Dictionary<Object, Object> map, int depth)
	{
		var t = v?.GetType();
		if (v is null || depth > 7) return v;
		if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
		if (v is Events.UnityEvent) return new Events.UnityEvent();
		if (v is Array || t.IsGenericType && v is IList or IDictionary)
		{
			var r = v is Array a ? a.Clone() : Activator.CreateInstance(t, v);
			if (r is IList l)
				for (int i = 0; i < l.Count; i++) l[i] = Dup(l[i], map, depth + 1);
			if (r is IDictionary d)
				foreach (var k in d.Keys.Cast<object>().ToList()) d[k] = Dup(d[k], map, depth + 1);
			return r;
		}
		if (!Own(t)) return v;
		var c = t.IsValueType ? v : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
		for (; t != null; t = t.BaseType)
			foreach (var f in t.GetFields(All)) f.SetValue(c, Dup(f.GetValue(v), map, depth + 1));
		return c;
	}

	static bool Own(Type t) => t.Assembly != typeof(object).Assembly && t.IsDefined(typeof(SerializableAttribute), false);

	internal static bool IsSerialized(FieldInfo f) =>
		!f.IsStatic && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));

	// Null serialized strings, arrays, lists and [Serializable] classes become empty, as in the engine.
	internal static void Fill(object o, int depth)
	{
		for (var t = o.GetType(); t != null && depth < 8; t = t.BaseType)
			foreach (var f in t.GetFields(All).Where(f => IsSerialized(f) && !f.IsInitOnly))
			{
				var ft = f.FieldType;
				bool list = ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>);
				var v = f.GetValue(o) ?? (ft == typeof(string) ? "" : ft.IsArray ? Array.CreateInstance(ft.GetElementType(), 0)
					: list || Own(ft) && ft.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(ft) : null);
				if (v != null && Own(ft)) Fill(v, depth + 1);
				f.SetValue(o, v);
			}
	}
}

public static class Serialized
{
	// Sets a field by name, as scene data would; on a struct it returns the changed copy.
	public static T Set<T>(this T target, string field, object value)
	{
		object box = target;
		FieldInfo f = null;
		for (var t = box.GetType(); t != null && f == null; t = t.BaseType) f = t.GetField(field, Engine.All);
		if (f == null) throw new MissingFieldException(box.GetType().Name, field);
		var ft = f.FieldType;
		if (value != null && !ft.IsInstanceOfType(value))
			value = ft.IsEnum ? Enum.ToObject(ft, value) : Convert.ChangeType(value, ft);
		f.SetValue(box, value);
		return (T)box;
	}
}
