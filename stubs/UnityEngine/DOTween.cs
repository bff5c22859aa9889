// Stand-in for DOTween (DG.Tweening): tweens of a transform's position, rotation and an image's
// alpha over scaled (or unscaled) time, with the eases named in src/, loops and OnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Linear, InQuad, OutQuad, OutCubic }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast }
    public delegate void TweenCallback();

    public class Tween
    {
        internal UnityEngine.Object target;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1, loop;
        internal LoopType loopType;
        internal bool unscaled, killed;
        internal TweenCallback onComplete;
        internal Func<Action<float>> setup;
        Action<float> apply;

        internal void Update(float dt)
        {
            if (killed) return;
            if (!target) { killed = true; return; }
            if (apply == null) apply = setup();
            elapsed += dt;
            while (elapsed >= duration)
            {
                apply(Eased(loopType == LoopType.Yoyo && loop % 2 == 1 ? 0f : 1f));
                elapsed -= duration;
                loop++;
                if (loops >= 0 && loop >= loops) { killed = true; onComplete?.Invoke(); return; }
                if (duration <= 0) return;
            }
            float t = elapsed / duration;
            apply(Eased(loopType == LoopType.Yoyo && loop % 2 == 1 ? 1f - t : t));
        }
        float Eased(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.OutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
                default: return t * (2f - t);
            }
        }
        public void Kill() { killed = true; }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        internal static Tweener Add(UnityEngine.Object target, float duration, Func<Action<float>> setup)
        {
            var t = new Tweener { target = target, duration = duration, setup = setup };
            tweens.Add(t);
            return t;
        }
        internal static void Tick(float scaled, float unscaled)
        {
            foreach (var t in tweens.ToArray())
            {
                try { t.Update(t.unscaled ? unscaled : scaled); }
                catch (Exception ex) { t.killed = true; Host.Report(ex); }
            }
            tweens.RemoveAll(t => t.killed);
        }
        internal static void KillAll() { tweens.Clear(); }
    }

    public static class ShortcutExtensions
    {
        static Tweener Move(Transform tr, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end, float duration)
        {
            return DOTween.Add(tr, duration, () =>
            {
                var from = get(); var to = end(from);
                return t => set(from + (to - from) * t);
            });
        }
        /// <summary>
        /// The snapping flag is ignored here and in DOMoveY and DOLocalMove, so positions stay
        /// fractional, whereas DOTween rounds them to whole numbers when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform tr, Vector3 endValue, float duration, bool snapping = false)
        {
            return Move(tr, () => tr.position, v => tr.position = v, _ => endValue, duration);
        }
        public static Tweener DOMoveY(this Transform tr, float endValue, float duration, bool snapping = false)
        {
            return Move(tr, () => tr.position, v => tr.position = v, f => new Vector3(f.x, endValue, f.z), duration);
        }
        public static Tweener DOLocalMove(this Transform tr, Vector3 endValue, float duration, bool snapping = false)
        {
            return Move(tr, () => tr.localPosition, v => tr.localPosition = v, _ => endValue, duration);
        }
        public static Tweener DOLocalRotate(this Transform tr, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.Add(tr, duration, () =>
            {
                var from = tr.localRotation; var to = Quaternion.Euler(endValue);
                return t => tr.localRotation = Quaternion.Slerp(from, to, t);
            });
        }
        /// <summary>Moves by a delta, adding only its own change each step, so it blends with other moves.</summary>
        public static Tweener DOBlendableLocalMoveBy(this Transform tr, Vector3 byValue, float duration, bool snapping = false)
        {
            return DOTween.Add(tr, duration, () =>
            {
                var applied = Vector3.zero;
                return t => { var now = byValue * t; tr.localPosition += now - applied; applied = now; };
            });
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return DOTween.Add(target, duration, () =>
            {
                float from = target.color.a;
                return t => { var c = target.color; c.a = from + (endValue - from) * t; target.color = c; };
            });
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        /// <summary>
        /// The flag is ignored: every tween here is killed and dropped once its loops finish, even
        /// with false, whereas DOTween keeps a tween that is not auto-killed so it can be replayed.
        /// </summary>
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }
}
