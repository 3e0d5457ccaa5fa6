/*
 * Fades a view in and out with DOTween on one CanvasGroup. Each transition returns at once while
 * the inherited isAnimating flag is set, and it sets that flag itself, which also blocks input on
 * the view until the tween ends. The intro fades up from transparent. The cancel fade goes to
 * transparent, runs the callback, and then puts alpha back to 1.
 */
using System;
using UnityEngine;
using Fentaza.Framework;
using DG.Tweening;

namespace Fentaza.Framework
{
    public class ForgotPasswordAnimator : TTViewAnimator
    {
        public CanvasGroup fadeObjectGroup;

        public void PlayIntroTransition(Action OnTransitionComplete) {
            if (isAnimating == true) {
                return;
            }
            Debug.Log("[Forgot Password] Play Intro Transition");
            isAnimating = true;

            // From() makes the tween start at alpha 0 and animate back to the group's current
            // alpha.
            fadeObjectGroup.DOFade(0, 0.13f).From().OnComplete(() => {
                isAnimating = false;
                if (OnTransitionComplete != null)
                    OnTransitionComplete();
            });
        }

        public void PlayCancelTransition(Action OnTransitionComplete) {
            if (isAnimating == true) {
                return;
            }
            Debug.Log("[Forgot Password] Play Close Transition");
            isAnimating = true;

            fadeObjectGroup.DOFade(0, 0.13f).OnComplete(() => {
                isAnimating = false;
                if (OnTransitionComplete != null)
                    OnTransitionComplete();

                // Alpha is restored after the callback so the group is fully opaque when this view
                // is shown again.
                fadeObjectGroup.alpha = 1;
            });
        }
    }
}
