/*
 * Base class for view animators. It lazily caches its own Transform, its own CanvasGroup and its
 * parent's CanvasGroup. It also exposes an isAnimating flag that subclasses set around tweens.
 * Writing the flag also sets the CanvasGroup's interactable to the opposite value, so input on the
 * view is blocked while a transition runs and restored when it ends.
 */
using UnityEngine;

namespace Fentaza.Framework {
    /// <summary>
    /// RequireComponent makes Unity add a CanvasGroup when this is attached, so the lazy
    /// GetComponent in canvasGroup finds one.
    /// </summary>
    [RequireComponent(typeof(CanvasGroup))]
    public abstract class TTViewAnimator : MonoBehaviour {
        private Transform _myT;
        private CanvasGroup _cg;
        private CanvasGroup _parentCG;

        private bool _isAnimating = false;
        protected Transform myTransform {
            get {
                if (_myT == null) {
                    _myT = this.transform;
                }
                return _myT;
            }
            set {
                _myT = value;
            }
        }

        protected CanvasGroup canvasGroup {
            get {
                // Unity's overloaded null check means a destroyed cached component is also treated
                // as null and fetched again.
                if (_cg == null) {
                    _cg = this.GetComponent<CanvasGroup>();
                }
                return _cg;
            }
            set {
                _cg = value;
            }
        }

        protected CanvasGroup parentCanvasGroup {
            get {
                if (_parentCG == null) {
                    // Requires a parent transform; on a root object, parent is null and this
                    // lookup throws.
                    _parentCG = myTransform.parent.GetComponent<CanvasGroup>();
                }
                return _parentCG;
            }
            set {
                _parentCG = value;
            }
        }

        public bool isAnimating {
            get {
                return _isAnimating;
            }
            protected set {
                _isAnimating = value;
                // Ties interactability to the flag: true makes the view ignore input, false
                // re-enables it.
                canvasGroup.interactable = !value;
            }
        }
    }
}
