// Stand-in for the Unity engine (UnityEngine.UI.Text): not the engine, just enough for the project's code to run.
namespace UnityEngine.UI
{
	/// <summary>A text label as a state holder.</summary>
	public class Text : MaskableGraphic
	{
		private string m_Text = string.Empty;

		/// <summary>Setting null stores an empty string, as Unity does.</summary>
		public virtual string text
		{
			get { return m_Text; }
			set { m_Text = value ?? string.Empty; }
		}

		public int fontSize { get; set; } = 14;
		public TextAnchor alignment { get; set; } = TextAnchor.UpperLeft;
	}
}
