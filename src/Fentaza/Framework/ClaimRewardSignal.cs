/*
 * Signal carrying SurveyAnswers and a bool callback; TTRewardClaimMediator dispatches it with
 * empty answers.
 */
using System;
using UnityEngine;
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
    public class ClaimRewardSignal : Signal<SurveyAnswers,Action<bool>>
    {
    }
}
