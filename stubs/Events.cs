// Stand-in for the Unity engine's UnityEvent.
namespace UnityEngine.Events;

public delegate void UnityAction();

[Serializable]
public class UnityEvent
{
	List<UnityAction> calls = new();

	public void AddListener(UnityAction call) => calls.Add(call);

	public void Invoke()
	{
		foreach (var c in calls.ToArray()) c();
	}

}
