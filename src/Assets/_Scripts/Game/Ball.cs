/*
 * Moves the ball each frame along an arc from where it stands to an end point, in one of two
 * modes: Flight ends at a player's TargetPos and hands the ball over, and Fall ends at a given
 * point and runs a callback. Update drives both modes and tells them apart by whether _target or
 * _onLanded is set. The shadow follows the point on the ground under the arc.
 */
using System;
using Assets._Scripts.All.Abstract.Interfaces;
using UnityEngine;

namespace Assets._Scripts.Game
{
    /// <summary>
    /// Flies in an arc to a player's TargetPos; the receiver gets PlayCatchAnim shortly before the
    /// ball arrives and CatchBall when it does. Fall drops the ball to a landing point. Speed halves
    /// the flight time; with Tracker the ball follows the receiver. Pause and Restore hold and resume
    /// the ball where it is.
    /// </summary>
    public class Ball : MonoBehaviour, IPauseble
    {
        public enum Efects
        {
            Speed,
            Tracker
        }

        public SpriteRenderer _shadow;
        public float FlightTime = 1.5f;
        public float FallTime = 0.5f;
        public float Height = 3f;

        public Animator Animator
        {
            get { return GetComponent<Animator>(); }
        }

        public Vector3 Position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        private Player _target;
        private Efects[] _efects;
        private Action _onLanded;
        private Vector3 _from;
        private Vector3 _to;
        private float _time;
        private float _duration;
        private float _height;
        private bool _isCatchAnim;
        private bool _isPause;

        public void Flight(Player target, params Efects[] efects)
        {
            _target = target;
            _efects = efects;
            _from = transform.position;
            _to = target.TargetPos.position;
            // With the default FlightTime of 1.5, Speed makes the flight 0.75 s.
            _duration = Array.IndexOf(efects, Efects.Speed) >= 0 ? FlightTime / 2 : FlightTime;
            _height = Height;
            _time = 0;
            _isCatchAnim = false;
        }

        public void Fall(Vector3 position, Action onLanded)
        {
            _onLanded = onLanded;
            _from = transform.position;
            _to = position;
            // Height 0 makes a fall slide straight along the line between the two points, with no
            // arc.
            _duration = FallTime;
            _height = 0;
            _time = 0;
        }

        public void Pause()
        {
            _isPause = true;
        }

        public void Restore()
        {
            _isPause = false;
        }

        private void Update()
        {
            // While paused, _time stops growing, so Restore carries on from the same point of the
            // arc.
            if (_isPause || (_target == null && _onLanded == null))
                return;

            _time += Time.deltaTime;
            // Tracker aims the end point at the receiver again each frame, while the start point
            // stays fixed.
            if (_target != null && Array.IndexOf(_efects, Efects.Tracker) >= 0)
                _to = _target.TargetPos.position;
            // The clamp makes the last frame land exactly on _to, even when the time overshoots
            // the duration.
            float t = Mathf.Min(_time / _duration, 1f);
            Vector3 ground = Vector3.Lerp(_from, _to, t);
            // The lift 4·h·t(1−t) is 0 at both ends and h at the middle: with Height 3 and t =
            // 0.25 it is 3·4·0.25·0.75 = 2.25.
            transform.position = ground + Vector3.up * (_height * 4 * t * (1 - t));
            _shadow.transform.position = ground;

            // Runs once per flight, at 80% of it: 1.2 s into a 1.5 s flight.
            if (_target != null && !_isCatchAnim && t >= 0.8f)
            {
                _isCatchAnim = true;
                _target.PlayCatchAnim();
            }
            if (t < 1f)
                return;

            if (_target != null)
            {
                // The field is cleared before the hand-over, so a new Flight started inside
                // CatchBall is not wiped out and the catch does not fire again.
                Player target = _target;
                _target = null;
                target.CatchBall(this, _efects);
            }
            else
            {
                Action onLanded = _onLanded;
                _onLanded = null;
                onLanded();
            }
        }
    }
}
