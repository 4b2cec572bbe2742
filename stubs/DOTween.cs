// Stand-in for DOTween (DG.Tweening), a tweening engine that is not rebuilt: there is no animation here,
// so DOFade sets the image's alpha to its end value at once.
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static void DOFade(this Image target, float endValue, float duration) => target.color.a = endValue;
    }
}
