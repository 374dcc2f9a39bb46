// Stand-in for DOTween's Tween, Tweener, Sequence, TweenCallback, Ease and RotateMode: timed value changes and ordered chains of them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    // OutQuad is DOTween's default ease, taken by tweens given no SetEase.
    public enum Ease { Linear, InSine, OutSine, OutQuad, OutBack, InOutExpo }

    public enum RotateMode { Fast }

    public abstract class Tween
    {
        internal bool active = true, complete, nested, autoKill = true;
        internal int loops = 1, loopsDone;
        internal Ease ease = Ease.OutQuad;
        internal UnityEngine.Object target;

        // Runs one cycle on by dt; returns the time left past its end, or -1 while it is not over.
        internal abstract float Run(float dt);

        internal abstract void Rewind();

        // Advances by dt, looping as set; true once all loops are done.
        internal bool Update(float dt)
        {
            while (true)
            {
                float left = Run(dt);
                if (left < 0f)
                {
                    return false;
                }
                loopsDone++;
                if (loops >= 0 && loopsDone >= loops)
                {
                    complete = true;
                    return true;
                }
                Rewind();
                dt = left;
            }
        }

        public void Kill(bool complete = false)
        {
            if (complete && active && !this.complete)
            {
                loops = 1;
                loopsDone = 0;
                Update(float.PositiveInfinity);
            }
            active = false;
        }

        public CustomYieldInstruction WaitForCompletion()
        {
            return new TweenWait(this);
        }

        private class TweenWait : CustomYieldInstruction
        {
            private readonly Tween tween;

            public TweenWait(Tween tween)
            {
                this.tween = tween;
            }

            public override bool keepWaiting
            {
                get { return tween.active && !tween.complete; }
            }
        }
    }

    public class Tweener : Tween
    {
        private readonly float duration;
        private readonly Func<Action<float>> begin;
        private Action<float> set;
        private float elapsed;

        // begin reads the start value from the target and returns the setter for an eased 0..1 progress.
        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
        }

        internal override float Run(float dt)
        {
            bool alive = !(target == null);
            if (set == null && alive)
            {
                set = begin();
            }
            elapsed += dt;
            float p = elapsed >= duration ? 1f : elapsed / duration;
            if (alive)
            {
                set(Eval(ease, p));
            }
            return elapsed >= duration ? elapsed - duration : -1f;
        }

        internal override void Rewind()
        {
            elapsed = 0f;
        }

        private static float Eval(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.InSine:
                    return 1f - MathF.Cos(t * MathF.PI / 2f);
                case Ease.OutSine:
                    return MathF.Sin(t * MathF.PI / 2f);
                case Ease.OutBack:
                    t -= 1f;
                    return t * t * (2.70158f * t + 1.70158f) + 1f;
                case Ease.InOutExpo:
                    if (t <= 0f || t >= 1f)
                    {
                        return t <= 0f ? 0f : 1f;
                    }
                    return t < 0.5f ? 0.5f * MathF.Pow(2f, 20f * t - 10f) : 1f - 0.5f * MathF.Pow(2f, 10f - 20f * t);
                case Ease.OutQuad:
                    return t * (2f - t);
                default:
                    return t;
            }
        }
    }

    public class Sequence : Tween
    {
        private readonly List<(Tween tween, float interval, TweenCallback callback)> steps = new List<(Tween, float, TweenCallback)>();
        private int index;
        private float waited;

        internal Sequence()
        {
        }

        public Sequence Append(Tween t)
        {
            t.nested = true;
            steps.Add((t, 0f, null));
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            steps.Add((null, interval, null));
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            steps.Add((null, 0f, callback));
            return this;
        }

        /// <summary>
        /// The sequence's own ease field is not applied to its steps here, while DOTween eases a
        /// sequence's whole timeline.
        /// </summary>
        internal override float Run(float dt)
        {
            while (index < steps.Count)
            {
                var step = steps[index];
                if (step.callback != null)
                {
                    index++;
                    step.callback();
                }
                else if (step.tween != null)
                {
                    // The nested tween is driven through Run rather than Update, so its own loops
                    // are not played and its complete flag never becomes true, which leaves a
                    // WaitForCompletion on it waiting; DOTween plays the loops of a nested tween.
                    dt = step.tween.Run(dt);
                    if (dt < 0f)
                    {
                        return -1f;
                    }
                    index++;
                }
                else
                {
                    waited += dt;
                    if (waited < step.interval)
                    {
                        return -1f;
                    }
                    dt = waited - step.interval;
                    waited = 0f;
                    index++;
                }
            }
            return dt;
        }

        internal override void Rewind()
        {
            index = 0;
            waited = 0f;
            foreach (var step in steps)
            {
                step.tween?.Rewind();
            }
        }
    }
}
