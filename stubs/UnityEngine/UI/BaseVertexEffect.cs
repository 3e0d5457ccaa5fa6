// Stand-in for the Unity engine (UnityEngine.UI.BaseVertexEffect, UnityEngine.UIVertex): not the engine, just enough for the project's code to run.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>An effect that edits a graphic's vertices. Nothing is drawn, so the stand-in never calls ModifyVertices itself.</summary>
	public abstract class BaseVertexEffect : UIBehaviour
	{
		private Graphic m_Graphic;

		/// <summary>The Graphic on the same object.</summary>
		protected Graphic graphic
		{
			get
			{
				if (m_Graphic == null)
					m_Graphic = GetComponent<Graphic>();
				return m_Graphic;
			}
		}

		public abstract void ModifyVertices(List<UIVertex> verts);
	}
}

namespace UnityEngine
{
	/// <summary>One vertex of a UI mesh.</summary>
	public struct UIVertex
	{
		public Vector3 position;
	}
}
