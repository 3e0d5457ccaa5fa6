/*
 * Drives DOTween fades for a view that leads to login or forgot-password screens. All three
 * methods return at once while isAnimating is set. The login and forgot-password transitions set
 * that flag for the length of the tween, which also disables interaction. They restore alpha to 1
 * after their callback, so the groups are opaque when reused.
 */
using System;
using UnityEngine;
using Fentaza.Framework;
using DG.Tweening;

namespace Fentaza.Framework {
    public class SignUpAnimator : TTViewAnimator {

        public CanvasGroup fadeObjectGroup;
        public CanvasGroup closeObjectGroup;

        public void PlayIntroTransition(Action OnTransitionComplete) {
            if (isAnimating == true) {
                return;
            }
            Debug.Log("[Sign Up] Play Intro Animation");

            // From() animates from alpha 0 up to the current alpha. This intro leaves isAnimating
            // unset, so input stays live and overlapping calls are not blocked.
            fadeObjectGroup.DOFade(0, 0.13f).From().OnComplete(() => {
                if (OnTransitionComplete != null)
                    OnTransitionComplete();
            });
        }

        public void PlayGotoLoginTransition(Action OnTransitionComplete) {
            if (isAnimating == true) {
                return;
            }

            Debug.Log("[Sign Up] Goto Login Transition");
            isAnimating = true;

            // The fade runs to transparent, the flag is cleared, the callback runs, and only then
            // is alpha reset, so the callback sees a clear flag.
            fadeObjectGroup.DOFade(0, 0.13f).OnComplete(() => {
                isAnimating = false;
                if (OnTransitionComplete != null)
                    OnTransitionComplete();

                fadeObjectGroup.alpha = 1;
            });
        }

        public void PlayGotoForgotPasswordTransition(Action OnTransitionComplete) {
            if (isAnimating == true) {
                return;
            }
            isAnimating = true;
            Debug.Log("[Sign Up] Goto Forgot Password Transition");

            var closeSequence = DOTween.Sequence();
            // closeSequence.Duration() is evaluated after the Append, so it returns the close
            // fade's 0.13 s and the joined fade runs in parallel with it.
            closeSequence.Append(closeObjectGroup.DOFade(0, 0.13f))
                .Join(fadeObjectGroup.DOFade(0, closeSequence.Duration())).OnComplete(() => {
                    isAnimating = false;
                    if (OnTransitionComplete != null)
                        OnTransitionComplete();

                    closeObjectGroup.alpha = 1;
                    fadeObjectGroup.alpha = 1;
                });
        }
    }
}
