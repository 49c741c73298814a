// Stand-in for the DOTween plug-in: a tween reaches its end value at once and then runs its OnComplete.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        InOutQuad = 5,
        OutCirc = 23,
        OutElastic = 26,
        InOutBack = 30,
    }

    public enum LoopType
    {
        Restart = 0,
        Yoyo = 1,
        Incremental = 2,
    }

    public enum RotateMode
    {
        FastBeyond360 = 1,
    }

    public abstract class Tween
    {
        internal int loops = 1;
        internal bool completed;
    }

    public class Tweener : Tween
    {
        // Puts the target back to the value it had before the tween (for From()).
        internal System.Action restoreStart;
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }

        // An endless tween never completes.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        // The tween runs from the given value to the one the target had: it ends where it was.
        public static T From<T>(this T t) where T : Tweener
        {
            if (t.restoreStart != null) t.restoreStart();
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (action != null && t.completed && t.loops >= 0) action();
            return t;
        }
    }

    internal static class Tweens
    {
        internal static Tweener Make<TV>(System.Func<TV> get, System.Action<TV> set, TV end)
        {
            TV start = get();
            set(end);
            return new Tweener { restoreStart = () => set(start), completed = true };
        }
    }

    public static class ShortcutExtensions
    {
        // Tweens here end at once, so none is left running to kill.
        public static int DOKill(this Component target, bool complete = false) { return 0; }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Tweens.Make(() => target.localScale, v => target.localScale = v, endValue);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Tweens.Make(() => target.position, v => target.position = v, endValue);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            return Tweens.Make(() => target.localEulerAngles, v => target.localRotation = Quaternion.Euler(v), endValue);
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return Tweens.Make(() => target.anchoredPosition, v => target.anchoredPosition = v, endValue);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return Tweens.Make(() => target.color, v => target.color = v, endValue);
        }
    }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    // src/ names this namespace in a `using` but takes no type from it.
    internal static class NamespacePlaceholder { }
}
