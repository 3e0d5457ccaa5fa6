/*
 * Empty Strange view subclass whose attribute makes Unity add a CanvasGroup component.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace Fentaza.Framework
{
  [RequireComponent (typeof(CanvasGroup))]
  public class TTView : View
  {
    public TTView()
    {
    }
  }
}
