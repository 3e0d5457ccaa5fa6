// Stand-in for the Unity engine (UnityEngine.UI.CanvasScaler, HorizontalLayoutGroup): not the engine, just enough for the project's code to run.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>Holds the reference resolution (800 x 600 at first); nothing is scaled.</summary>
	public class CanvasScaler : UIBehaviour
	{
		public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
	}

	public abstract class LayoutGroup : UIBehaviour { }

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup { }

	/// <summary>Only fetched and switched off and on by the code; nothing is laid out.</summary>
	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
}
