/*
 * Base view for match modals: SetData shows a match's leaderboard name and both players with their
 * scores, while subclasses supply the button wiring that is attached on enable and detached on
 * disable.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

namespace Fentaza.Framework
{
	public abstract class TTMatchModalView : View
	{
		public Text descriptionText;

	    public TTMatchAvatarView attackerAvatar;
	    public TTMatchAvatarView defenderAvatar;

	    public TTMatchModel MatchModel { get; private set; }

		private string Description {
			set {
				descriptionText.text = value;
			}
		}

		override protected void Awake()
		{
			base.Awake();
		}

		/// <summary>
		/// Pairing this with OnDisable keeps one set of button listeners per active period, so
		/// re-enabling does not stack duplicates.
		/// </summary>
		protected virtual void OnEnable()
		{
			AddButtonListener();
		}

		protected virtual void OnDisable()
		{
			RemoveButtonListener();
		}

		public virtual void SetData(TTMatchModel model)
		{
		    base.Awake();
            Debug.Log(model);
			MatchModel = model;
			Description = model.Leaderboard.Name;

			attackerAvatar.SetAvatarData(model.Attacker, model.AttackerScore);
			defenderAvatar.SetAvatarData(model.Defender, model.DefenderScore);
		}

		protected abstract void AddButtonListener();

		protected abstract void RemoveButtonListener();
	}
}
