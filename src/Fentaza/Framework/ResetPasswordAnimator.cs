/*
 * Fades one CanvasGroup out over 0.13 s on cancel, ignoring calls while isAnimating is set. It
 * then runs the callback and resets alpha to 1, so the view is visible the next time it appears.
 */
using System;
using UnityEngine;
using Fentaza.Framework;
using DG.Tweening;

namespace Fentaza.Framework
{
    public class ResetPasswordAnimator : TTViewAnimator
    {
        public CanvasGroup fadeObjectGroup;

        public void PlayCancelTransition(Action OnTransitionComplete)
        {
            if (isAnimating == true) {
                return;
            }
            Debug.Log("[Reset Password] Play Reset Password Transition");
            isAnimating = true;

            fadeObjectGroup.DOFade(0, 0.13f).OnComplete(() => {
                isAnimating = false;
                if (OnTransitionComplete != null)
                    OnTransitionComplete();

                fadeObjectGroup.alpha = 1;
            });
        }
    }
}
