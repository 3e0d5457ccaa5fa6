/*
 * Lets objects that are not MonoBehaviours run Unity coroutines: PostConstruct adds an empty
 * behaviour to the injected context view, and both methods forward to that component.
 */
using UnityEngine;
using System.Collections;
using strange.extensions.context.api;
using strange.extensions.injector.api;

namespace Fentaza.Framework
{
  [Implements(typeof(IRoutineRunner), InjectionBindingScope.CROSS_CONTEXT)]
  public class RoutineRunner : IRoutineRunner
  {
    [Inject(ContextKeys.CONTEXT_VIEW)] public GameObject contextView { get; set; }
    private RoutineRunnerBehaviour mb;

    [PostConstruct]
    public void PostConstruct()
    {
      // This must run before either method, since mb stays null until then; coroutines end if the
      // context view is destroyed.
      mb = contextView.AddComponent<RoutineRunnerBehaviour>();
    }

    public Coroutine StartCoroutine(IEnumerator routine)
    {
      return mb.StartCoroutine(routine);
    }

    public void StopCoroutine(IEnumerator routine)
    {
      mb.StopCoroutine(routine);
    }
  }

  public class RoutineRunnerBehaviour : MonoBehaviour
  {
  }
}
