// Stand-in for the Unity engine's scene manager.
namespace UnityEngine.SceneManagement;

public struct Scene
{
	public int buildIndex;
	public string name;
}

public static class SceneManager
{
	public static Scene GetActiveScene() => Engine.active;
	public static void LoadScene(string sceneName) => Engine.Request(sceneName);
	/// <summary>
	/// An unknown index throws; Unity logs an error.
	/// </summary>
	public static void LoadScene(int sceneBuildIndex) => Engine.Request(Engine.SceneName(sceneBuildIndex));
}
