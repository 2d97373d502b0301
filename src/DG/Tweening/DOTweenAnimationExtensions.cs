using System;

namespace DG.Tweening {
    /// <summary>
    /// IsSubclassOf is false for the type itself, hence the equality check.
    /// </summary>
    public static class DOTweenAnimationExtensions {
        /// <summary>Returns TRUE if the type to test is the same or a subclass of the type passed in</summary>
        public static bool IsSameOrSubclassOf(this Type t, Type tBase) { return t.IsSubclassOf(tBase) || t == tBase; }
    }
}
