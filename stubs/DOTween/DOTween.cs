// A small working replacement for DOTween on the Unity stand-in, written from the game's calls: tweens
// that move a value from where it was at creation to an end value, advanced each frame by Time.deltaTime.
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum Ease { Linear, InCirc }
    public enum LoopType { Restart, Yoyo }

    public class Tween
    {
        internal object target;
        internal float duration, elapsed;
        internal Action<float> apply;
        int loops = 1, loopsDone;
        LoopType loopType;
        /// <summary>
        /// When no ease is set it stays Linear in this stub, whereas DOTween's default ease is
        /// OutQuad.
        /// </summary>
        Ease ease;
        TweenCallback onUpdate, onComplete;

        public Tween SetEase(Ease ease) { this.ease = ease; return this; }
        /// <summary>-1 repeats forever.</summary>
        public Tween SetLoops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }
        public Tween SetTarget(object target) { this.target = target; return this; }
        public Tween OnUpdate(TweenCallback action) { onUpdate = action; return this; }
        public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }

        /// <summary>Advances by dt; true once the last loop has ended.</summary>
        internal bool Step(float dt)
        {
            elapsed += dt;
            bool last = elapsed >= duration && loops >= 0 && loopsDone + 1 >= loops;
            if (elapsed >= duration && !last)
            {
                loopsDone++;
                elapsed -= duration;
            }
            float p = last ? 1 : elapsed / duration;
            if (loopType == LoopType.Yoyo && loopsDone % 2 == 1) p = 1 - p;
            apply(ease == Ease.InCirc ? 1 - MathF.Sqrt(1 - p * p) : p);
            onUpdate?.Invoke();
            if (last) onComplete?.Invoke();
            return last;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        static GameObject runner;

        /// <summary>
        /// The getter is read here, when the tween is created; DOTween reads a tween's start value
        /// when the tween starts playing.
        /// </summary>
        public static Tween To(Func<float> getter, Action<float> setter, float endValue, float duration) =>
            Add(null, getter(), endValue, duration, ShortcutExtensions.Lerp, setter);

        public static int KillAll()
        {
            int count = tweens.Count;
            tweens.Clear();
            return count;
        }

        internal static int Kill(object target) => tweens.RemoveAll(t => t.target == target);

        internal static Tween Add<T>(object target, T from, T to, float duration, Func<T, T, float, T> lerp, Action<T> set)
        {
            if (runner == null)
            {
                runner = new GameObject("[DOTween]");
                runner.AddComponent<TweenRunner>();
                UnityEngine.Object.DontDestroyOnLoad(runner);
            }
            var tween = new Tween { target = target, duration = duration, apply = p => set(lerp(from, to, p)) };
            tweens.Add(tween);
            return tween;
        }
    }

    /// <summary>Kept across scene loads; steps every tween each frame, dropping those whose target is destroyed.</summary>
    class TweenRunner : MonoBehaviour
    {
        void Update()
        {
            foreach (var t in DOTween.tweens.ToArray())
                if (DOTween.tweens.Contains(t) && (t.target is UnityEngine.Object o && o == null || t.Step(Time.deltaTime)))
                    DOTween.tweens.Remove(t);
        }
    }

    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float p) => a + (b - a) * p;
        internal static float Lerp(float a, float b, float p) => a + (b - a) * p;
        static Color Lerp(Color a, Color b, float p) => new Color(Lerp(a.r, b.r, p), Lerp(a.g, b.g, p), Lerp(a.b, b.b, p), Lerp(a.a, b.a, p));

        public static Tween DOScale(this Transform t, Vector3 endValue, float duration) => DOTween.Add(t, t.localScale, endValue, duration, Lerp, v => t.localScale = v);
        public static Tween DORotate(this Transform t, Vector3 endValue, float duration) => DOTween.Add(t, t.eulerAngles, endValue, duration, Lerp, v => t.eulerAngles = v);
        public static Tween DOMove(this Transform t, Vector3 endValue, float duration) => DOTween.Add(t, t.position, endValue, duration, Lerp, v => t.position = v);
        public static Tween DOColor(this SpriteRenderer s, Color endValue, float duration) => DOTween.Add(s, s.color, endValue, duration, Lerp, c => s.color = c);

        public static Tween DOFade(this SpriteRenderer s, float endValue, float duration) => DOTween.Add(s, s.color.a, endValue, duration, Lerp, a =>
        {
            var c = s.color;
            c.a = a;
            s.color = c;
        });

        /// <summary>Kills the tweens aimed at this component.</summary>
        public static int DOKill(this Component target) => DOTween.Kill(target);
    }
}
