// Stand-in for DOTween (DG.Tweening): the tweens the scripts start change their target frame by
// frame in scaled game time; OnStart runs on the first frame, OnComplete when the last loop ends.
// Every ease is drawn linear.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum Ease { Linear, InOutBounce }
    public enum RotateMode { Fast }

    public class Tween
    {
        static readonly List<Tween> running = new List<Tween>();
        Component target;
        float duration, elapsed;
        int loops = 1;
        Action<float> apply;
        TweenCallback onStart, onComplete;
        bool begun, over;

        static Tween() { Engine.AfterUpdate += () => { foreach (var t in running.ToArray()) t.Update(); running.RemoveAll(t => t.over); }; }

        /// <summary>apply(k) sets the target at fraction k of the way; a zero duration applies at once.</summary>
        internal static Tween Run(Component target, float duration, Action<float> apply)
        {
            var t = new Tween { target = target, duration = duration, apply = apply };
            if (duration <= 0) apply(1);
            running.Add(t);
            return t;
        }

        public Tween SetEase(Ease ease) { return this; }
        /// <summary>-1 loops for ever; each loop restarts from the start value.</summary>
        public Tween SetLoops(int count) { loops = count; return this; }
        public Tween OnStart(TweenCallback action) { onStart = action; return this; }
        public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }

        void Update()
        {
            if (target == null) { over = true; return; }
            if (!begun) { begun = true; if (onStart != null) Engine.Safe(() => onStart()); }
            elapsed += Time.deltaTime;
            float k = duration <= 0 ? 1 : Math.Min(elapsed / duration, 1);
            apply(k);
            if (k < 1) return;
            if (loops == -1 || --loops > 0) { elapsed = 0; return; }
            over = true;
            if (onComplete != null) Engine.Safe(() => onComplete());
        }
    }

    public static class ShortcutExtensions
    {
        static float Lerp(float from, float to, float k) { return from + (to - from) * k; }
        static Vector3 Lerp(Vector3 from, Vector3 to, float k) { return from + (to - from) * k; }
        /// <summary>Shakes around the start and settles back on it.</summary>
        static Vector3 Punch(Vector3 from, Vector3 punch, int vibrato, float k) { return from + punch * ((float)Math.Sin(k * Math.PI * vibrato) * (1 - k)); }
        /// <summary>The end angles reached the short way round.</summary>
        static Vector3 Turn(Vector3 from, Vector3 to)
        {
            float Delta(float a, float b) { float d = ((b - a) % 360 + 540) % 360 - 180; return a + d; }
            return new Vector3(Delta(from.x, to.x), Delta(from.y, to.y), Delta(from.z, to.z));
        }

        public static Tween DOMoveX(this Transform t, float x, float duration)
        {
            float from = t.position.x;
            return Tween.Run(t, duration, k => t.position = new Vector3(Lerp(from, x, k), t.position.y, t.position.z));
        }

        public static Tween DOMoveY(this Transform t, float y, float duration)
        {
            float from = t.position.y;
            return Tween.Run(t, duration, k => t.position = new Vector3(t.position.x, Lerp(from, y, k), t.position.z));
        }

        /// <summary>
        /// snapping is ignored in this stub, unlike DOTween, where true rounds the moved values to
        /// whole numbers.
        /// </summary>
        public static Tween DOLocalMove(this Transform t, Vector3 to, float duration, bool snapping = false)
        {
            var from = t.localPosition;
            return Tween.Run(t, duration, k => t.localPosition = Lerp(from, to, k));
        }

        public static Tween DOScale(this Transform t, Vector3 to, float duration)
        {
            var from = t.localScale;
            return Tween.Run(t, duration, k => t.localScale = Lerp(from, to, k));
        }

        public static Tween DOScale(this Transform t, float to, float duration) { return t.DOScale(new Vector3(to, to, to), duration); }

        /// <summary>
        /// DORotate turns the local angles in this stub, unlike DOTween, whose DORotate sets the
        /// world rotation; the two agree only when no parent is rotated.
        /// </summary>
        public static Tween DORotate(this Transform t, Vector3 to, float duration, RotateMode mode = RotateMode.Fast) { return t.DOLocalRotate(to, duration, mode); }

        public static Tween DOLocalRotate(this Transform t, Vector3 to, float duration, RotateMode mode = RotateMode.Fast)
        {
            var from = t.localEulerAngles;
            var end = Turn(from, to);
            return Tween.Run(t, duration, k => t.localEulerAngles = Lerp(from, end, k));
        }

        /// <summary>
        /// elasticity and snapping are ignored in this stub, unlike DOTween, where elasticity sets
        /// how far the shake swings back past the start.
        /// </summary>
        public static Tween DOPunchPosition(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1, bool snapping = false)
        {
            var from = t.localPosition;
            return Tween.Run(t, duration, k => t.localPosition = Punch(from, punch, vibrato, k));
        }

        public static Tween DOPunchRotation(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            var from = t.localEulerAngles;
            return Tween.Run(t, duration, k => t.localEulerAngles = Punch(from, punch, vibrato, k));
        }

        public static Tween DOColor(this tk2dSprite sprite, Color to, float duration)
        {
            var from = sprite.color;
            return Tween.Run(sprite, duration, k => sprite.color = Color.Lerp(from, to, k));
        }
    }

    /// <summary>A tween set up in the editor; the scenes here set none, so DOPlay has nothing to play.</summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public void DOPlay() { }
    }
}
