using System.Collections.Generic;
using System.Linq;
using Assets._Scripts.All;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets._Scripts.Game
{
    /// <summary>
    /// The Dolphins' team. Set Active (single player), a member plays by itself and ignores taps:
    /// it returns a caught ball with the chance Probability, otherwise the ball falls. NonActive, it
    /// is tapped by a second player and follows the same rules as Pepa's family.
    /// </summary>
    public class DolphinsFamilyMember : Player
    {
        [SerializeField]
        Animator _animator;

        /// <summary>
        /// The chance that a member playing by itself returns the ball; each catch sets it anew.
        /// </summary>
        public static float Probability;
        public static bool HasBall;
        private static List<DolphinsFamilyMember> _familyMembers = new List<DolphinsFamilyMember>();

        public DolphinsFamilyMember()
        {
            State = PlayerState.NonActive;
        }

        protected override void Awake()
        {
            base.Awake();
            _familyMembers.Add(this);
        }

        protected override void OnDestroy()
        {
            HasBall = false;
            _familyMembers = new List<DolphinsFamilyMember>();
            base.OnDestroy();
        }

        public override void Hoax(Ball ball)
        {
            var member = _familyMembers.Where(p => p != this).ToList().Some();
            IsHoax = false;
            Count++;
            member.IsHoax = true;
            ball.Flight(member);
        }

        public override void Select()
        {
            if (State == PlayerState.Active)
                return;

            _effect.gameObject.SetActive(true);
            RedyGo = true;
            BallSelect();
        }

        public override void UnSelect()
        {
            _effect.gameObject.SetActive(false);
        }

        public override void PlayCatchAnim()
        {
            _animator.Play("Catch");
        }

        public override void BallSelect()
        {
            _animator.Play("Active");
        }

        public override void CatchBall(Ball ball, params Ball.Efects[] efcts)
        {
            HasBall = true;
            if (State == PlayerState.Active)
            {
                if (Random.value < Probability)
                {
                    ball.Animator.Play("rebound");
                    VolleyballController._whoSubmit = this;
                    BallToEnemy(ball);
                }
                else
                {
                    BallFall(ball);
                }
                return;
            }

            if (!RedyGo)
            {
                BallFall(ball);
                return;
            }
            if (HoaxType == HoaxType.Nan)
            {
                HoaxType = (HoaxType) Random.Range(0, 2);
                IsHoax = true;
            }
            VolleyballController._whoSubmit = this;
            base.CatchBall(ball, efcts);
        }

        public override void BallFall(Ball ball)
        {
            _animator.Play("Fall");
            base.BallFall(ball);
        }

        protected override void ResetSkills()
        {
            // Only a second player has skill buttons; a member playing by itself resets none.
            if (State != PlayerState.Active)
            {
                foreach (Ball.Efects efect in Efects)
                {
                    Ui.UiSkillButton.ResetSkill(2, efect);
                }
            }
            base.ResetSkills();
        }

        public static void AddSkill(Ball.Efects efect)
        {
            foreach (DolphinsFamilyMember member in _familyMembers)
            {
                member.AddSkills(efect);
                if (efect == Ball.Efects.Speed)
                    member.RedyGo = true;
            }
        }

        public static void RemoveSkill(Ball.Efects efect)
        {
            foreach (DolphinsFamilyMember member in _familyMembers)
            {
                member.RemoveSkills(efect);
                if (efect == Ball.Efects.Speed)
                    member.RedyGo = false;
            }
        }
    }
}
