// Stand-in for DOTween (DG.Tweening): a tween runs after its delay over its duration, linearly
// (Ease is accepted and ignored); punch and shake tweens end where they began; SetLoops(n)
// repeats, -1 forever; OnComplete runs once after the last loop; a tween whose target was
// destroyed stops; DOKill stops a target's tweens where they are. The engine advances all tweens
// once a frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        OutQuart,
    }

    public enum RotateMode
    {
        Fast,
    }

    public class Tween
    {
        internal Component target;
        internal float delay, duration, elapsed;
        internal int loops = 1, loopsDone;
        internal TweenCallback onComplete;
        internal Func<Action<float>> begin;
        internal Action<float> apply;
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static Tween Add(Component target, float duration, Func<Action<float>> begin)
        {
            var tween = new Tween { target = target, duration = duration, begin = begin };
            tweens.Add(tween);
            return tween;
        }

        /// <summary>Stops the tweens running on the target where they are.</summary>
        public static int DOKill(this Component target) => tweens.RemoveAll(tween => tween.target == target);

        public static bool IsTweening(object target) => tweens.Exists(tween => tween.target == target);

        internal static void UpdateAll(float deltaTime)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.target == null || tween.target.destroyed)
                {
                    tweens.Remove(tween);
                    continue;
                }
                tween.elapsed += deltaTime;
                if (tween.elapsed < tween.delay)
                    continue;
                if (tween.apply == null)
                    tween.apply = tween.begin();
                float local = tween.elapsed - tween.delay - tween.loopsDone * tween.duration;
                float progress = tween.duration <= 0 ? 1 : Math.Min(1f, local / tween.duration);
                tween.apply(progress);
                if (progress < 1)
                    continue;
                tween.loopsDone++;
                if (tween.loops < 0 || tween.loopsDone < tween.loops)
                {
                    if (tween.duration <= 0)
                        tween.loopsDone = 0;
                    continue;
                }
                tweens.Remove(tween);
                tween.onComplete?.Invoke();
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T tween, int loops) where T : Tween
        {
            tween.loops = loops;
            return tween;
        }

        public static T SetDelay<T>(this T tween, float delay) where T : Tween
        {
            tween.delay = delay;
            return tween;
        }

        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        static readonly System.Random random = new System.Random();

        static Vector3 Snap(Vector3 v, bool snapping) =>
            snapping ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)) : v;

        /// <summary>Swings back and forth vibrato times, fading out, and is zero at the end.</summary>
        static float Punch(float progress, int vibrato) =>
            progress >= 1 ? 0 : (float)(Math.Sin(progress * Math.PI * (vibrato + 1)) * (1 - progress));

        public static Tween DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
            DOTween.Add(t, duration, () =>
            {
                Vector3 from = t.position;
                return p => t.position = Snap(Vector3.Lerp(from, endValue, p), snapping);
            });

        public static Tween DOScale(this Transform t, Vector3 endValue, float duration) =>
            DOTween.Add(t, duration, () =>
            {
                Vector3 from = t.localScale;
                return p => t.localScale = Vector3.Lerp(from, endValue, p);
            });

        public static Tween DOScale(this Transform t, float endValue, float duration) =>
            t.DOScale(new Vector3(endValue, endValue, endValue), duration);

        /// <summary>
        /// The mode is ignored and the angles are blended straight, so going from 350 to 10 degrees
        /// this stub turns back through 180, unlike DOTween's Fast mode, which takes the short way.
        /// </summary>
        public static Tween DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            DOTween.Add(t, duration, () =>
            {
                Vector3 from = t.eulerAngles;
                return p => t.eulerAngles = Vector3.Lerp(from, endValue, p);
            });

        /// <summary>
        /// Elasticity is ignored in this stub, unlike DOTween, where it sets how far the punch
        /// swings back past its start.
        /// </summary>
        public static Tween DOPunchPosition(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1, bool snapping = false) =>
            DOTween.Add(t, duration, () =>
            {
                Vector3 from = t.position;
                return p => t.position = Snap(from + punch * Punch(p, vibrato), snapping);
            });

        public static Tween DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1) =>
            DOTween.Add(t, duration, () =>
            {
                Vector3 from = t.localScale;
                return p => t.localScale = from + punch * Punch(p, vibrato);
            });

        public static Tween DOPunchRotation(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1) =>
            DOTween.Add(t, duration, () =>
            {
                Vector3 from = t.eulerAngles;
                return p => t.eulerAngles = from + punch * Punch(p, vibrato);
            });

        /// <summary>
        /// Vibrato and randomness are ignored here, and each frame takes a fresh random offset in x
        /// and y, unlike DOTween, where vibrato sets how often it shakes and randomness how far the
        /// direction may turn.
        /// </summary>
        public static Tween DOShakePosition(this Camera camera, float duration, float strength = 3, int vibrato = 10, float randomness = 90, bool fadeOut = true)
        {
            Transform t = camera.transform;
            return DOTween.Add(t, duration, () =>
            {
                Vector3 from = t.position;
                return p => t.position = p >= 1 ? from : from + new Vector3(
                    (float)(random.NextDouble() * 2 - 1), (float)(random.NextDouble() * 2 - 1), 0) * strength * (fadeOut ? 1 - p : 1);
            });
        }

        public static Tween DOColor(this Graphic g, Color endValue, float duration) =>
            DOTween.Add(g, duration, () =>
            {
                Color from = g.color;
                return p => g.color = Color.Lerp(from, endValue, p);
            });

        public static Tween DOFade(this Graphic g, float endValue, float duration) =>
            DOTween.Add(g, duration, () =>
            {
                Color from = g.color;
                return p => g.color = new Color(from.r, from.g, from.b, Mathf.Lerp(from.a, endValue, p));
            });

        public static Tween DOFade(this SpriteRenderer s, float endValue, float duration) =>
            DOTween.Add(s, duration, () =>
            {
                Color from = s.color;
                return p => s.color = new Color(from.r, from.g, from.b, Mathf.Lerp(from.a, endValue, p));
            });
    }
}
