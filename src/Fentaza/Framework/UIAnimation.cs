/*
 * Provides coroutines that animate a CanvasGroup's alpha linearly over a given time. Each must be
 * run with StartCoroutine. They update once per frame at end of frame and stop once the normalized
 * time passes 1.1. For example, with time 0.5 the loop keeps running until about 0.55 s have
 * elapsed, holding the final alpha for that tail.
 */
using UnityEngine;
using System.Collections;

namespace Fentaza.Framework
{
    public static class UIAnimation
    {
        public static IEnumerator FadeOut(CanvasGroup canvasGroup, float time)
        {
            float elapsedTime = 0.0f;

            // This value is overwritten in the first loop pass, which sets Lerp(1,0,0) = 1 before
            // the first yield.
            canvasGroup.alpha = 0;

            float t = 0.0f;
            while (t <= 1.1f)
            {
                t = elapsedTime/time;
                // Mathf.Lerp clamps t to 0..1, so the overrun up to 1.1 leaves alpha at 0 rather
                // than going negative.
                canvasGroup.alpha = Mathf.Lerp(1,0,t);

                elapsedTime += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
        }

        public static IEnumerator FadeIn(CanvasGroup canvasGroup, float time)
        {
            float elapsedTime = 0.0f;

            // As in FadeOut, the first pass sets Lerp(0,1,0) = 0 before yielding, replacing this
            // value.
            canvasGroup.alpha = 1;

            float t = 0.0f;
            while (t <= 1.1f)
            {
                t = elapsedTime / time;
                canvasGroup.alpha = Mathf.Lerp(0, 1, t);

                elapsedTime += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
        }
    }
}
