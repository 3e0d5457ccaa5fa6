/*
 * Formats a time span as the leaderboard reset countdown, showing days, hours and minutes with
 * localized unit labels and grey rich-text separators.
 */
using System;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

public class UIResetHeader : View
{
	public Text resetText;

	[Inject]
	public Fentaza.Framework.ITTLocalization localization { get; set; }


	public void Render (TimeSpan timeSpan)
	{
		// Only the Days, Hours and Minutes components are shown, so seconds are dropped, e.g. 1 d
		// 2 h 3 m 59 s shows 1, 2 and 3.
		var text = string.Format ("Reset <color=grey>:</color> {0} <color=grey>{1}</color> {2} <color=grey>{3}</color> {4} <color=grey>{5}</color>",
			timeSpan.Days, 
			localization.GetString (Fentaza.Framework.TTLocalizationKey.DAYS), 
			timeSpan.Hours, 
			localization.GetString (Fentaza.Framework.TTLocalizationKey.HOURS),
			timeSpan.Minutes,  
			localization.GetString (Fentaza.Framework.TTLocalizationKey.MINUTES)
		);
		resetText.text = text;
	}
}
