/*
 * Signal carrying SurveyAnswers and a bool callback; the address mediator redeems with empty
 * answers.
 */
using System;
using UnityEngine;
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
    public class RedeemRewardSignal : Signal<SurveyAnswers,Action<bool>>
    {
    }
}
