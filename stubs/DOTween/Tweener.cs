// Small working replacement for DOTween's tweens: a value moved over the frames, loops, ease, OnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType { Restart, Yoyo }

    public enum Ease { Linear, InOutQuad, OutQuad }

    public enum RotateMode { Fast, LocalAxisAdd }

    public class Tweener
    {
        internal Component target;
        internal float duration;
        internal double elapsed; // double, so n frames of 0.05 s add up to at least n * 0.05
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad; // DOTween's default ease
        internal Func<Action<float>> startup; // reads the start value on the first update, gives the setter
        internal Action<float> setter;
        internal TweenCallback onComplete;

        public Tweener SetLoops(int loops, LoopType loopType = LoopType.Restart)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        // Advances by dt and sets the value; true when the last loop has ended (loops -1 never ends).
        internal bool step(float dt)
        {
            if (setter == null)
            {
                setter = startup();
            }
            elapsed += dt;
            bool done = loops >= 0 && elapsed >= (double)duration * loops;
            int loop = done ? loops - 1 : (int)(elapsed / duration);
            float t = done ? 1 : (float)(elapsed / duration - loop);
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                t = 1 - t;
            }
            setter(t >= 1 ? 1 : t <= 0 ? 0 : ease == Ease.Linear ? t
                : ease == Ease.InOutQuad ? (t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t)
                : t * (2 - t));
            return done;
        }
    }

    // The hidden updater: steps every tween once a frame with Time.deltaTime.
    internal class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent instance;
        readonly List<Tweener> tweens = new List<Tweener>();

        internal static void add(Tweener t)
        {
            // Made again when it was destroyed (e.g. by Player.Reset); old tweens go with it.
            if (instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<DOTweenComponent>();
            }
            instance.tweens.Add(t);
        }

        internal static int kill(Component target)
        {
            return instance == null ? 0 : instance.tweens.RemoveAll(t => ReferenceEquals(t.target, target));
        }

        // All tweens move first, then the callbacks run, so tweens that end in the same frame all
        // arrive before a callback starts or kills others. A destroyed target's tween just stops.
        private void Update()
        {
            List<Tweener> finished = new List<Tweener>();
            foreach (Tweener t in tweens)
            {
                if (t.target != null && t.step(Time.deltaTime))
                {
                    finished.Add(t);
                }
            }
            tweens.RemoveAll(t => t.target == null || finished.Contains(t));
            foreach (Tweener t in finished)
            {
                if (t.onComplete != null)
                {
                    t.onComplete();
                }
            }
        }
    }
}
