/*
 * Stand-in for the DOTween tweening library: tweens and sequences that really move their values
 * over the engine's frames. A sequence lays its parts out in time (Append after the end, Join at
 * the start of the part before, callbacks fired when reached); SetDelay waits first, SetLoops
 * repeats, Kill stops. A tween takes its start value when it begins.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only two eases exist here, and Tweener.Goto runs every ease other than InCubic as OutQuad,
    /// unlike DOTween's full set.
    /// </summary>
    public enum Ease
    {
        OutQuad,
        InCubic
    }

    public enum PathType
    {
        CatmullRom
    }

    public enum PathMode
    {
        Full3D
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        internal static void Update(float deltaTime)
        {
            foreach (var tween in active.ToArray())
            {
                if (tween.Advance(deltaTime))
                {
                    active.Remove(tween);
                }
            }
        }
    }

    public abstract class Tween
    {
        internal float delay;
        internal int loops = 1;
        internal TweenCallback onComplete;
        internal Ease ease = Ease.OutQuad;
        float elapsed;
        int loopsDone;
        bool paused, killed;

        protected Tween()
        {
            DOTween.active.Add(this);
        }

        internal abstract float duration { get; }

        /// <summary>
        /// Puts the tween in its state at this time from its start, 0 to its duration.
        /// </summary>
        internal abstract void Goto(float time);

        internal virtual void Rewind()
        {
        }

        /// <summary>
        /// Moves the tween on by a frame; true once it has finished or been killed.
        /// </summary>
        internal bool Advance(float deltaTime)
        {
            if (killed)
            {
                return true;
            }
            if (paused)
            {
                return false;
            }
            delay -= deltaTime;
            if (delay > 0)
            {
                return false;
            }
            elapsed -= delay;
            delay = 0;
            while (true)
            {
                Goto(Math.Min(elapsed, duration));
                if (elapsed < duration)
                {
                    return false;
                }
                if (loops >= 0 && ++loopsDone >= loops)
                {
                    onComplete?.Invoke();
                    return true;
                }
                elapsed -= duration;
                Rewind();
                if (duration <= 0)
                {
                    return false;
                }
            }
        }

        public void Pause()
        {
            paused = true;
        }

        public void Kill()
        {
            killed = true;
        }
    }

    public class Tweener : Tween
    {
        readonly float length;
        readonly Func<Action<float>> begin;
        Action<float> apply;

        /// <param name="begin">takes the start value and returns what sets the value at a share 0..1</param>
        internal Tweener(float length, Func<Action<float>> begin)
        {
            this.length = length;
            this.begin = begin;
        }

        internal override float duration => length;

        internal override void Goto(float time)
        {
            apply = apply ?? begin();
            var share = length <= 0 ? 1 : time / length;
            apply(ease == Ease.InCubic ? share * share * share : share * (2 - share));
        }
    }

    public class Sequence : Tween
    {
        readonly List<(float at, Tween tween, TweenCallback callback)> parts = new List<(float, Tween, TweenCallback)>();
        readonly List<bool> done = new List<bool>();
        float end, lastStart;

        internal override float duration => end;

        public Sequence Append(Tween tween)
        {
            return Insert(end, tween);
        }

        public Sequence Join(Tween tween)
        {
            return Insert(lastStart, tween);
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            lastStart = end;
            parts.Add((end, null, callback));
            done.Add(false);
            return this;
        }

        Sequence Insert(float at, Tween tween)
        {
            DOTween.active.Remove(tween);
            lastStart = at;
            end = Math.Max(end, at + tween.duration);
            parts.Add((at, tween, null));
            done.Add(false);
            return this;
        }

        internal override void Goto(float time)
        {
            for (var i = 0; i < parts.Count; i++)
            {
                var part = parts[i];
                if (done[i] || time < part.at)
                {
                    continue;
                }
                if (part.callback != null)
                {
                    done[i] = true;
                    part.callback();
                    continue;
                }
                part.tween.Goto(Math.Min(time - part.at, part.tween.duration));
                done[i] = time - part.at >= part.tween.duration;
            }
        }

        internal override void Rewind()
        {
            for (var i = 0; i < done.Count; i++)
            {
                done[i] = false;
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T tween, float delay) where T : Tween
        {
            tween.delay = delay;
            return tween;
        }

        /// <summary>
        /// -1 repeats for ever; 0 plays once, like 1.
        /// </summary>
        public static T SetLoops<T>(this T tween, int loops) where T : Tween
        {
            tween.loops = loops == 0 ? 1 : loops;
            return tween;
        }

        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.ease = ease;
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
        public static Tweener DOScale(this Transform target, Vector3 to, float duration)
        {
            return new Tweener(duration, () =>
            {
                var from = target.localScale;
                return share => target.localScale = Vector3.Lerp(from, to, share);
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float to, float duration)
        {
            return new Tweener(duration, () =>
            {
                var from = target.localPosition.y;
                return share => target.localPosition = new Vector3(target.localPosition.x, from + (to - from) * share, target.localPosition.z);
            });
        }

        /// <summary>
        /// Interpolates the Euler angles directly, so going from 350 to 10 degrees turns back
        /// through 340 degrees. DOTween's default rotate mode takes the short way, 20 degrees.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 to, float duration)
        {
            return new Tweener(duration, () =>
            {
                var from = target.localRotation.euler;
                return share => target.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, share));
            });
        }

        /// <summary>
        /// Moves through the waypoints along a Catmull-Rom curve.
        /// </summary>
        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution, Color? gizmoColor)
        {
            // Ignores pathType, pathMode, resolution and gizmoColor and always uses Catmull-Rom
            // through the waypoints. Each segment gets an equal share of the time whatever its
            // length: with three waypoints, share 0.75 gives f 1.5, which is halfway through
            // segment 1. DOTween moves at an even speed along the curve's length instead.
            return new Tweener(duration, () => share =>
            {
                var segments = path.Length - 1;
                var f = share * segments;
                var i = Math.Min((int)f, segments - 1);
                var u = f - i;
                var a = path[Math.Max(i - 1, 0)];
                var b = path[i];
                var c = path[i + 1];
                var d = path[Math.Min(i + 2, segments)];
                target.localPosition = (b * 2 + (c - a) * u + (a * 2 - b * 5 + c * 4 - d) * (u * u) + (b * 3 - a - c * 3 + d) * (u * u * u)) * 0.5f;
            });
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float to, float duration)
        {
            return new Tweener(duration, () =>
            {
                var from = target.anchoredPosition.y;
                return share => target.anchoredPosition = new Vector2(target.anchoredPosition.x, from + (to - from) * share);
            });
        }

        public static Tweener DOFade(this Image target, float to, float duration)
        {
            return new Tweener(duration, () =>
            {
                var from = target.color.a;
                return share =>
                {
                    var color = target.color;
                    color.a = from + (to - from) * share;
                    target.color = color;
                };
            });
        }

        public static Tweener DOFillAmount(this Image target, float to, float duration)
        {
            return new Tweener(duration, () =>
            {
                var from = target.fillAmount;
                return share => target.fillAmount = from + (to - from) * share;
            });
        }
    }
}
