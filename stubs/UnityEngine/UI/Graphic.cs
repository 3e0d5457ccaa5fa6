// Stand-in for the Unity engine (UnityEngine.UI.Graphic, MaskableGraphic): not the engine, just enough for the project's code to run.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>A drawable UI element: holds its colour; nothing is drawn.</summary>
	public abstract class Graphic : UIBehaviour
	{
		public virtual Color color { get; set; } = new Color(1f, 1f, 1f, 1f);

		/// <summary>Nothing is drawn, so there is no mesh to rebuild.</summary>
		public virtual void SetVerticesDirty() { }
	}

	public abstract class MaskableGraphic : Graphic
	{
	}
}
