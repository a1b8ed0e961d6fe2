/*
 * A star that flies between two reel sectors. Play places it at the start, shows it and moves it
 * along a quadratic Bezier curve over _time seconds, with the animation curve reshaping progress,
 * then hides it. Hiding removes the circle at once and turns off the trail and the object after
 * _timeToDeath.
 */
using System;
using ZalmeNo;
using ZalmeNo.Base;
using ZalmeNo.Path;
using UnityEngine;
using UnityEngine.UI;

namespace FruitSlots._SRC.Field
{
    public class ReelsLuckyStar : MonoBehaviourLight
    {
        [SerializeField] private float _timeToDeath = 0.7f;
        [SerializeField] private float _time = 1f;
        [SerializeField] private Image _circleImage;
        [SerializeField] private TrailRenderer _trailRenderer;
        [SerializeField] private AnimationCurve _animCurve;

        private Vector3 _controlPoint;
        
        public float TimePlayAnim => _time;

        /// <summary>
        /// Showing takes effect at once. Hiding removes the circle first, then queues the trail
        /// clear and deactivation _timeToDeath later on the current Path, or on a new one when none
        /// exists.
        /// </summary>
        public void ChangeActive(bool value)
        {
            if (value)
            {
                gameObject.SetActive(value);
                
                if (_trailRenderer != null)
                    _trailRenderer.enabled = true;
                
                _circleImage.enabled = true;

                return;
            }
            else
            {
                _circleImage.enabled = false;
            }
            
            (Path ?? CreateNewPath()).Wait(_timeToDeath).Action(() =>
            {
                if (_trailRenderer != null)
                {
                    _trailRenderer.Clear();
                    _trailRenderer.enabled = false;
                }
            
                gameObject.SetActive(value);
            });
        }

        public void UpdatePosition(Vector3 startPos, Vector3 controlPoint, Vector3 targetPos, float t)
        {
            var position = Bezier(startPos, controlPoint, targetPos, t);
            transform.position = position;
        }
        
        Vector3 Bezier(Vector3 p0, Vector3 p1, Vector3 p2, float t)
        {
            var u = 1 - t;
            // At t = 0.5 the point is 0.25·p0 + 0.5·p1 + 0.25·p2, so the curve bends toward the
            // control point without passing through it.
            return u * u * p0 + 2 * u * t * p1 + t * t * p2;
        }
        
        public void Play(Vector3 from, Vector3 to)
        {
            transform.position = from;
            ChangeActive(true);

            // The control point is the midpoint, moved down when the star travels upward and up
            // otherwise by a random amount from the given range, so the path arcs.
            var controlPoint = (from + to) / 2 + Vector3.up * (from.y < to.y ? UnityEngine.Random.Range(-1f, -3f) : UnityEngine.Random.Range(1f, 3f));
            
            Path = EasingPath.EasingLinear(CPath.Create(), _time, 0, 1f,  f =>
            {
                UpdatePosition(from, controlPoint, to, _animCurve.Evaluate(f));
            }).Action(() =>
            {
                ChangeActive(false);
            });
        }
    }
}
