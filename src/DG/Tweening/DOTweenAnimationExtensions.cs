#if DOTWEEN_TMP && !DOTWEEN_NO_DEFAULT_MODULES
using DG.Tweening;
using TMPro;
#endif

namespace DG.Tweening
{
    public static class DOTweenAnimationExtensions
    {
        #region Module Checking
        /// <summary>
        /// Returns TRUE if the given <see cref="UnityEngine.Component"/> matches the type of T or is subclass of T
        /// </summary>
        public static bool IsSameOrSubclassOf<T>(this UnityEngine.Component t)
        {
            return t is T;
        }
        #endregion
    }
}
