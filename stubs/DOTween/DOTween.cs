// Stand-in for DOTween's DG.Tweening.DOTween and its hidden updater: keeps the live tweens and advances them each frame on scaled time.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static DOTweenComponent runner;

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        internal static T Add<T>(T t) where T : Tween
        {
            if (runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(t);
            return t;
        }

        internal static void Step(float dt)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.nested || !t.active || t.complete)
                {
                    continue;
                }
                if (t.target is not null && t.target == null)
                {
                    t.active = false;
                    continue;
                }
                if (t.Update(dt) && t.autoKill)
                {
                    t.active = false;
                }
            }
            tweens.RemoveAll(t => t.nested || !t.active);
        }
    }

    internal class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Step(Time.deltaTime);
        }
    }
}
