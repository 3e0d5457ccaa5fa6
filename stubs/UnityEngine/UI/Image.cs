// Stand-in for the Unity engine (UnityEngine.UI.Image): not the engine, just enough for the project's code to run.
namespace UnityEngine.UI
{
	/// <summary>An image as a state holder (its sprite, and its colour from Graphic).</summary>
	public class Image : MaskableGraphic
	{
		public Sprite sprite { get; set; }
	}
}
