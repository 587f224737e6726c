// Stand-in for the Unity engine's UI: Text, Image, RawImage, Slider, Button.
using UnityEngine.Events;

namespace UnityEngine.UI;

public class Text : Behaviour
{
	public string text = "";
}

public class Image : Behaviour
{
	public Sprite sprite;
	public void SetNativeSize() { }
}

public class RawImage : Behaviour
{
	public Texture2D texture;
}

public class Slider : Behaviour
{
	public float minValue, maxValue = 1, value;
}

public class Button : Behaviour
{
	public bool interactable = true;
	public UnityEvent onClick = new();
}
