// Stand-in for the Unity engine (UnityEngine.EventSystems.UIBehaviour): not the engine, just enough for the project's code to run.
namespace UnityEngine.EventSystems
{
	/// <summary>Base of the UI components.</summary>
	public abstract class UIBehaviour : MonoBehaviour
	{
		/// <summary>True while the component is enabled and its object active in the hierarchy.</summary>
		public virtual bool IsActive()
		{
			return isActiveAndEnabled;
		}
	}
}
