/*
 * Declares starting and stopping coroutines, matching the MonoBehaviour methods with these
 * signatures.
 */
using System.Collections;
using UnityEngine;

namespace Fentaza.Framework
{
  public interface IRoutineRunner
  {
    Coroutine StartCoroutine(IEnumerator routine);
    void StopCoroutine(IEnumerator routine);
  }
}
