/*
 * Drives DOTween fades for a view that can move to sign-up or forgot-password screens. Every
 * method returns at once while isAnimating is set. Only the forgot-password transition sets the
 * flag, which disables interaction on the view. That transition fades two CanvasGroups together in
 * a sequence and resets both alphas to 1 after the callback.
 */
using System;
using UnityEngine;
using Fentaza.Framework;
using DG.Tweening;

namespace Fentaza.Framework {
    public class LoginAnimator : TTViewAnimator {
        public CanvasGroup fadeObjectGroup;
        public CanvasGroup closeObjectGroup;

        public void PlayIntroTransition(Action OnTransitionComplete) {
            if (isAnimating == true) {
                return;
            }
            Debug.Log("[Login] Play Intro Transition");

            // This method leaves isAnimating unchanged, so the view stays interactable during the
            // fade and a repeated call is not blocked.
            fadeObjectGroup.DOFade(0, 0.13f).From().OnComplete(() => {
                if (OnTransitionComplete != null)
                    OnTransitionComplete();
            });
        }

        public void PlayGotoSignUpTransition(Action OnTransitionComplete) {
            if (isAnimating == true) {
                return;
            }
            Debug.Log("[Login] Play Goto SignUp Transition");

            // This method also leaves isAnimating unset. Alpha is reset to 1 after the callback so
            // the group is visible on reuse.
            fadeObjectGroup.DOFade(0, 0.13f).OnComplete(() => {
                if (OnTransitionComplete != null)
                    OnTransitionComplete();

                fadeObjectGroup.alpha = 1;
            });
        }

        public void PlayGotoForgotPasswordTransition(Action OnTransitionComplete) {
            if (isAnimating == true) {
                return;
            }
            Debug.Log("[Login] Play Goto SignUp Transition");
            isAnimating = true;

            var closeSequence = DOTween.Sequence();
            // Duration() is read after Append has run, so the joined fade lasts the same 0.13 s
            // and both groups fade at once.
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
