// Stand-in for the Unity engine (UnityEngine.SceneManagement): not the engine, just enough for the project's code to run.
namespace UnityEngine.SceneManagement
{
	/// <summary>Only the namespace is imported by the code; scenes go through Application.LoadLevel.</summary>
	public static class SceneManager { }
}
