/*
 * Adds nothing to TTViewAnimator; it only inherits the base flag and cached components.
 */
using UnityEngine;
using Fentaza.Framework;
using DG.Tweening;

namespace Fentaza.Framework {
    public class LoginSocialAnimator : TTViewAnimator{
    }
}
