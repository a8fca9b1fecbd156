// Small working replacement for DOTween's Transform shortcuts (DOMove, DOLocalRotate, DOKill, ...).
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// DOTween's DOMove, DOLocalMove and single-axis moves also take an optional snapping flag
        /// that rounds values to whole numbers. These versions have no such flag.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return to(target, duration, () =>
            {
                Vector3 a = target.position;
                return p => target.position = lerp(a, endValue, p);
            });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return to(target, duration, () =>
            {
                Vector3 a = target.localPosition;
                return p => target.localPosition = lerp(a, endValue, p);
            });
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return axis(target, duration, endValue, () => target.localPosition.x,
                x => target.localPosition = new Vector3(x, target.localPosition.y, target.localPosition.z));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return axis(target, duration, endValue, () => target.localPosition.y,
                y => target.localPosition = new Vector3(target.localPosition.x, y, target.localPosition.z));
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return axis(target, duration, endValue, () => target.localScale.x,
                x => target.localScale = new Vector3(x, target.localScale.y, target.localScale.z));
        }

        // One component of a vector, the others left as they are each frame.
        static Tweener axis(Transform target, float duration, float endValue, Func<float> get, Action<float> set)
        {
            return to(target, duration, () =>
            {
                float a = get();
                return p => set(lerp(a, endValue, p));
            });
        }

        // Moves by a delta, adding only this frame's change, so it stacks with other moves.
        public static Tweener DOBlendableMoveBy(this Transform target, Vector3 byValue, float duration)
        {
            return to(target, duration, () =>
            {
                Vector3 moved = Vector3.zero;
                return p =>
                {
                    Vector3 now = byValue * p;
                    target.position += now - moved;
                    moved = now;
                };
            });
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return rotate(target, endValue, duration, mode, false);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return rotate(target, endValue, duration, mode, true);
        }

        // Stops the target's tweens without completing them; gives how many were stopped.
        public static int DOKill(this Component target)
        {
            // DOTween's DOKill also takes an optional complete flag that first sends the tweens to
            // their end values. This version has no such flag.
            return DOTweenComponent.kill(target);
        }

        // Fast: Euler angles each take the shortest way to endValue. LocalAxisAdd: endValue is added
        // to the start rotation in local axes (so -360 on z is one full turn).
        static Tweener rotate(Transform target, Vector3 endValue, float duration, RotateMode mode, bool local)
        {
            return to(target, duration, () =>
            {
                Quaternion q = local ? target.localRotation : target.rotation;
                Vector3 a = q.eulerAngles;
                Vector3 b = a + new Vector3(shortest(a.x, endValue.x), shortest(a.y, endValue.y), shortest(a.z, endValue.z));
                return p =>
                {
                    Quaternion r = mode == RotateMode.LocalAxisAdd ? q * Quaternion.Euler(endValue * p)
                        : Quaternion.Euler(p >= 1 ? endValue : lerp(a, b, p));
                    if (local)
                    {
                        target.localRotation = r;
                    }
                    else
                    {
                        target.rotation = r;
                    }
                };
            });
        }

        static float shortest(float from, float to)
        {
            float d = (to - from) % 360;
            return d > 180 ? d - 360 : d < -180 ? d + 360 : d;
        }

        // The end value is set exactly when p reaches 1.
        static Vector3 lerp(Vector3 a, Vector3 b, float p)
        {
            return p >= 1 ? b : a + (b - a) * p;
        }

        static float lerp(float a, float b, float p)
        {
            return p >= 1 ? b : a + (b - a) * p;
        }

        static Tweener to(Component target, float duration, Func<Action<float>> startup)
        {
            Tweener t = new Tweener { target = target, duration = duration, startup = startup };
            DOTweenComponent.add(t);
            return t;
        }
    }
}
