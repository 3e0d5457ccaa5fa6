/*
 * Counts down to a target DateTime in a coroutine, measured against local DateTime.Now. It
 * refreshes the label every 0.2 s until less than one second remains, then shows "Expired" and
 * invokes the stored callback. Enabling or disabling the object stops its coroutines, so a
 * countdown cut off that way needs SetTargetTime again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Fentaza.Framework;
using UnityEngine;
using UnityEngine.UI;

namespace Fentaza.Framework {
    public class UICountdownTimer : MonoBehaviour
    {
        public Text timer;

        Action callback;
        DateTime _targetTime;

        public void SetTargetTime(DateTime targetTime, Action onTimerEnd) {
            _targetTime = targetTime;
            callback = onTimerEnd;

            // Each call starts another coroutine without stopping an earlier one.
            StartCoroutine(StartCountdown());
        }

        IEnumerator StartCountdown() {

            TimeSpan ts;
            // The do-while writes the label at least once, even when the target is already past.
            do {
                ts = _targetTime.Subtract(DateTime.Now);
                // For a target 90 s away this shows "0d : 0h : 1m : 30s".
                timer.text = string.Format("{0}d : {1}h : {2}m : {3}s", ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
                yield return new WaitForSeconds(0.2f);
            } while (ts.TotalSeconds >= 1);

            timer.text = "Expired";

            if (callback != null) {
                callback();
            }
        }

        void OnEnable() {
            StopAllCoroutines();
        }

        void OnDisable() {
            StopAllCoroutines();
        }
    }
}
