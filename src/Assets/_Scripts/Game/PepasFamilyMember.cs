/*
 * Human-controlled team member. Selecting a member arms it (RedyGo) and unselects the others, and
 * an armed member that catches the ball passes it to a teammate or returns it to the dolphins. A
 * static registry of all members lets UiSkillButton add or remove a skill on the whole team.
 * CatchBall sets difficulty, animations, sounds and a pass type, then hands the pass-or-return
 * choice to Player.CatchBall; an unarmed member lets the ball fall, which gives a point to
 * Score.SecondPlayer.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets._Scripts.All;
using Assets._Scripts.Menu;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets._Scripts.Game
{
    public class PepasFamilyMember : Player
    {
        [SerializeField]
        Animator _animator;

        [SerializeField]
        public SpriteRenderer _selectAnimator;

        private enum AnimationState
        {
            Idle,
            Active,
            Catch,
            Fall
        }
        /// <summary>
        /// Set when the catch animation was played ahead of the catch, so CatchBall does not
        /// restart it; CatchBall clears it.
        /// </summary>
        private bool _lockCatchAnim;
        /// <summary>
        /// Registry of every live member, filled in Awake and replaced with an empty list when any
        /// member is destroyed.
        /// </summary>
        private static List<PepasFamilyMember> _familyMembers = new List<PepasFamilyMember>();
        public static bool HasBall;
        

        public Animator schelk_effect;
        public PepasFamilyMember()
        {
            Logic = Logic.Player;
        }
        
        protected override void Awake()
        {
            base.Awake();
            _familyMembers.Add(this);
        }

        protected override void OnDestroy()
        {
            HasBall = false;
            _familyMembers = new List<PepasFamilyMember>();
            base.OnDestroy();
        }
        

        /// <summary>
        /// Passes the ball inside the team. Count is static and shared by all players, so with
        /// UnderFour on it counts consecutive passes: on the third call Count goes from 2 to 3, the
        /// ball goes to the dolphins instead, and BallToEnemy resets Count to 0.
        /// </summary>
        public override void Hoax(Ball ball)
        {
            HasBall = HoaxType == HoaxType.Infinity;
            var member = _familyMembers.Where(p => p != this).ToList().Some();
            IsHoax = false;
            Count++;
            if (CrossSetings.MenuSetings.UnderFour && Count >= 3)
            {
                print("dsaosdngonadgonas[odgn");
                RedyGo = true;
                BallToEnemy(ball);
            }
            else
            {
                member.IsHoax = true;
                ball.Flight(member);
            }
        }

        public void f_EffectDeActivate()
        {
            RedyGo = false;
            _effect.gameObject.SetActive(false);
        }

        public override void ComputerLogica()
        {
            StartCoroutine(_ComputerLogica());
        }

        public override void PlayCatchAnim()
        {
            if (_lockCatchAnim)
                return;

            _animator.Play(AnimationState.Catch.ToString());
            _lockCatchAnim = true;
        }

        public override void BallSelect()
        {
            _animator.Play(AnimationState.Active.ToString());
            // The member selected before this one is told to unselect; the member being selected
            // becomes Active.
            foreach (var unActiveMember in _familyMembers.Where(p => p.State == PlayerState.Active && p != this))
            {
                unActiveMember.UnSelect();
            }
            State = PlayerState.Active;
        }

        public override void Select()
        {
            if (VolleyballController.Instance._tutor.gameObject.activeSelf)
            {
                VolleyballController.Instance._tutor.f_DeActiveTutor();
            }
            
            _effect.gameObject.SetActive(true);
            RedyGo = true;
            BallSelect();
        }

        public override void UnSelect()
        {
            _effect.gameObject.SetActive(false);
            // The return to Idle is scheduled through Feature.Invoke one second later, while State
            // turns NonActive right away.
            Feature.Invoke(1f, () =>
            {
                _animator.Play(PepasFamilyMember.AnimationState.Idle.ToString());
            });
            State = PlayerState.NonActive;
            
        }
        
        public override void CatchBall(Ball ball, params Ball.Efects[] efcts)
        {
            // Each catch by this team sets the dolphins' Probability by difficulty, 0.55 on easy
            // and 0.85 otherwise; VolleyballController.InitBall sets it back to 0.995 after every
            // point.
            if (MenuController.isEasy)
            {
                DolphinsFamilyMember.Probability = 0.55f;
            }
            else
            {
                DolphinsFamilyMember.Probability = 0.85f;
            }
            HasBall = HoaxType == HoaxType.Infinity;
            DolphinsFamilyMember.HasBall = false;
            if (!_lockCatchAnim)
                _animator.Play(AnimationState.Catch.ToString());
            _lockCatchAnim = false;
            // An unselected member misses and the ball falls here. If _whoSubmit holds a player
            // (set on each armed catch below, cleared in InitBall), that player's first child
            // animator plays a state and the miss sounds are queued.
            if (!RedyGo)
            {
                BallFall(ball);
                if (VolleyballController._whoSubmit != null)
                {
                    VolleyballController._whoSubmit.transform.GetChild(0).GetComponent<Animator>().Play("прыжок");
                    SoundEffectsController.StopAnd_Play_By_Name_Once("delw" + Random.Range(1, 4));
                    SoundEffectsController.Play_By_Name_Delayed("missball");
                    SoundEffectsController.Play_By_Name_Delayed("again");
                }
            }
            else
            {
                schelk_effect.Play("schelk_effect");

                SoundEffectsController.Play_By_Name_Delayed("gip" + Random.Range(1, 4));

                if (HoaxType == HoaxType.Nan)
                {
                    // Random.Range with int bounds excludes the maximum, so this picks the
                    // HoaxType value numbered 0 or 1; IsHoax makes Player.CatchBall take the
                    // pass-or-return branch.
                    HoaxType = (HoaxType) Random.Range(0, 2);
                    IsHoax = true;
                }
                VolleyballController._whoSubmit = this;
                base.CatchBall(ball, efcts);
            }
        }
        
        /// <summary>
        /// Effects are reset on the player-1 skill buttons before the base clears the list they are
        /// read from.
        /// </summary>
        protected override void ResetSkills()
        {
            foreach (Ball.Efects efect in Efects)
            {
                Ui.UiSkillButton.ResetSkill(1, efect);
            }
            base.ResetSkills();
        }

        public static void AddSkill(Ball.Efects efect)
        {
            foreach (PepasFamilyMember member in _familyMembers)
            {
                member.AddSkills(efect);
            }
            // The Speed skill also arms every member, so any member can return the ball without
            // being selected; RemoveSkill disarms them again.
            if (efect == Ball.Efects.Speed)
            {
                foreach (PepasFamilyMember member in _familyMembers)
                {
                    member.RedyGo = true;
                }
            }
        }

        public static void RemoveSkill(Ball.Efects efect)
        {
            foreach (PepasFamilyMember member in _familyMembers)
            {
                member.RemoveSkills(efect);
            }
            if (efect == Ball.Efects.Speed)
            {
                foreach (PepasFamilyMember member in _familyMembers)
                {
                    member.RedyGo = false;
                }
            }
        }

        public override void BallFall(Ball ball)
        {
            _animator.Play(AnimationState.Fall.ToString());
            base.BallFall(ball);
        }

        IEnumerator _ComputerLogica()
        {
            yield break;
        }
    }
}
