// Stand-in for DOTween: the tween type and the shortcuts the game calls. Each tween changes its
// target frame by frame over its duration (stepped by Engine.Step), then runs its OnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal static readonly List<Tween> running = new List<Tween>();

        private readonly float _duration;
        private readonly Action<float> _apply;
        private float _elapsed;
        private TweenCallback _onComplete;

        internal Tween(float duration, Action<float> apply)
        {
            _duration = duration;
            _apply = apply;
            running.Add(this);
        }

        public Tween OnComplete(TweenCallback action)
        {
            _onComplete = action;
            return this;
        }

        internal void Step(float deltaTime)
        {
            _elapsed += deltaTime;
            // In this stub, progress is applied linearly, unlike DOTween, which eases every tween
            // by default (OutQuad unless changed).
            float progress = Math.Min(_elapsed / _duration, 1);
            _apply(progress);
            if (progress >= 1)
            {
                running.Remove(this);
                _onComplete?.Invoke();
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOFade(this Image target, float endValue, float duration)
        {
            float start = target.color.a;
            return new Tween(duration, t => target.color = target.color with { a = start * (1 - t) + endValue * t });
        }

        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.position;
            return new Tween(duration, t => target.position = start * (1 - t) + endValue * t);
        }

        public static Tween DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            Quaternion start = target.rotation;
            return new Tween(duration, t => target.rotation = Quaternion.Slerp(start, endValue, t));
        }

        /// <summary>Random turns of up to strength degrees, fading out.</summary>
        public static Tween DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato, float randomness)
        {
            Quaternion start = target.rotation;
            // This stub ignores vibrato and randomness, which DOTween uses to set how many shakes
            // happen and how much they vary.
            return new Tween(duration, t =>
            {
                Vector3 turn = UnityEngine.Random.insideUnitSphere * (1 - t);
                target.rotation = start * Quaternion.Euler(turn.x * strength.x, turn.y * strength.y, turn.z * strength.z);
            });
        }

        public static Tween DOShakePosition(this Transform target, float duration, float strength)
        {
            Vector3 start = target.position;
            return new Tween(duration, t => target.position = start + UnityEngine.Random.insideUnitSphere * (strength * (1 - t)));
        }

        /// <summary>Swings vibrato times along punch, fading out; elasticity scales the swing back.</summary>
        public static Tween DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity = 1)
        {
            Vector3 start = target.position;
            return new Tween(duration, t =>
            {
                float swing = MathF.Sin(t * MathF.PI * vibrato) * (1 - t);
                target.position = start + punch * (swing < 0 ? swing * elasticity : swing);
            });
        }
    }
}
