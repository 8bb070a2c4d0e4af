/*
 * Shared base for both teams' players. For each catch it decides whether the ball is passed to a
 * teammate (Hoax), sent to the other team or dropped, and it raises the static OnBallFall event
 * that VolleyballController uses to score and serve again. The rally state lives in static fields
 * shared by every player of both teams: the pass Count, the chosen HoaxType, the Players registry
 * and the last target per team. Subclasses supply selection, animation and Hoax, and call
 * CatchBall after their own handling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets._Scripts.All;
using Assets._Scripts.All.Abstract.Interfaces;
using DG.Tweening;
using UnityEngine;
using Object = System.Object;

namespace Assets._Scripts.Game
{
    public abstract class Player : MonoBehaviour, ISelectable
    {
        public Logic Logic;
        public PlayerState State;
        public bool IsHoax;
        public Transform TargetPos;
        public Transform FallPos;
        public Animator _effect;

        public bool _redyGo;
        /// <summary>
        /// Writes are ignored for computer-controlled players; BallToEnemy writes _redyGo directly
        /// and so clears it for every player.
        /// </summary>
        public bool RedyGo
        {
            get { return _redyGo; }
            set
            {
                if (Logic == Logic.Computer)
                    return;
                _redyGo = value;
    }

        }
        protected static int Count;
        protected static HoaxType HoaxType = HoaxType.Nan;
        public static event EventHandler OnBallFall;
        protected List<Ball.Efects> Efects = new List<Ball.Efects>();
        protected static List<Player> Players = new List<Player>();

        public abstract void Hoax(Ball ball);
        public abstract void Select();
        public abstract void UnSelect();
        public abstract void PlayCatchAnim();
        public abstract void BallSelect();


        protected virtual void Awake()
        {
            Players.Add(this);
        }


        /// <summary>
        /// When any one player is destroyed, the shared pass count is reset and the registry is
        /// emptied for every player.
        /// </summary>
        protected virtual void OnDestroy()
        {
            Count = 0;
            Players = new List<Player>();
        }
        

        public virtual void ComputerLogica()
        {
        }

        /// <summary>
        /// With IsHoax set, the ball goes to the other team when UnderFour is on and this player is
        /// armed, or under the Infinity type when armed; an unarmed Infinity player passes again.
        /// Any other type sends the ball over with a 1 in 4 chance (Random.Range(0, 4) returns 0 to
        /// 3) and passes otherwise. Without IsHoax the ball falls here.
        /// </summary>
        public virtual void CatchBall(Ball ball, params Ball.Efects[] efcts)
        {
            Debug.Log("CatchBall" + IsHoax + "  " + CrossSetings.MenuSetings.UnderFour);
            if (IsHoax == true)
            {
                ball.Animator.Play("rebound");
                if (CrossSetings.MenuSetings.UnderFour && RedyGo == true)
                {
                    IsHoax = false;
                    BallToEnemy(ball);
                    HoaxType = HoaxType.Nan;
                }
                else if (HoaxType == HoaxType.Infinity)
                {
                    if (RedyGo == true)
                    {
                        IsHoax = false;
                        BallToEnemy(ball);
                        HoaxType = HoaxType.Nan;
                    }
                    else
                    {
                        Hoax(ball);
                    }
                }
                else
                {
                    if (UnityEngine.Random.Range(0, 4) == 0)
                    {
                        IsHoax = false;
                        BallToEnemy(ball);
                        HoaxType = HoaxType.Nan;
                    } 
                    else
                    {
                        Hoax(ball);
                    }
                }
                
            }
            else
            {
                BallFall(ball);
                HoaxType = HoaxType.Nan;
            }
        }

        /// <summary>
        /// The fall callback raises OnBallFall with this player as sender, and
        /// VolleyballController.InitBall reads the sender's team to award the point.
        /// </summary>
        public virtual void BallFall(Ball ball)
        {
            ball.Fall(FallPos.position, () =>
            OnBallFall(this, null));
        }

        protected virtual void ResetSkills()
        {
            Efects.Clear();
        }
        /// <summary>
        /// Null input is ignored, and an effect already present is not added twice.
        /// </summary>
        protected void AddSkills(params Ball.Efects[] efcts)
        {
            if (efcts == null)
            {
                return;
            }

            foreach (Ball.Efects efect in efcts)
            {
                if (Efects.Contains(efect))
                    continue;
                Efects.Add(efect);
            }
        }
        protected void RemoveSkills(params Ball.Efects[] efcts)
        {
            if (efcts == null)
            {
                return;
            }

            foreach (Ball.Efects efect in efcts)
            {
                if (!Efects.Contains(efect))
                    continue;
                Efects.Remove(efect);
            }
        }
        /// <summary>
        /// Sends the ball to a player of the other team, chosen by C_ElimnateRandom from that
        /// team's members and the previous target. It also ends this side's rally state: selection,
        /// Count and HoaxType.
        /// </summary>
        protected void BallToEnemy(Ball ball)
        {
            UnSelect();
            Count = 0;
            HoaxType = HoaxType.Nan;
            Player target;
            IEnumerable<Player> notEnemys;
            if (this is DolphinsFamilyMember)
            {
                List<Player> enemys = Players.Where(p => !(p is DolphinsFamilyMember)).ToList();


                List<PepasFamilyMember> PepasFamilyMembers = new List<PepasFamilyMember>();
                foreach (Player _player in enemys)
                {
                    PepasFamilyMembers.Add((PepasFamilyMember)_player);
                }
                target = C_ElimnateRandom<PepasFamilyMember>.f_EliminatingRandom(_lastTargetPepas, PepasFamilyMembers);
                _lastTargetPepas = (PepasFamilyMember)target;

                notEnemys = Players.Where(p => p is DolphinsFamilyMember);





                // Dolphin returns always carry Tracker; the human team's returns carry it only in
                // two-player mode.
                Efects.Add(Ball.Efects.Tracker);

  
            }
            else
            {
                if (!CrossSetings.MenuSetings.IsSingle)
                    Efects.Add(Ball.Efects.Tracker);
                List<Player> enemys = Players.Where(p => !(p is PepasFamilyMember)).ToList();


                List<DolphinsFamilyMember> DolphinsFamilyMembers = new List<DolphinsFamilyMember>();
                foreach (Player _player in enemys)
                {
                    DolphinsFamilyMembers.Add((DolphinsFamilyMember)_player);
                }
                target = C_ElimnateRandom<DolphinsFamilyMember>.f_EliminatingRandom(_lastTargetDelph, DolphinsFamilyMembers);
                _lastTargetDelph = (DolphinsFamilyMember)target;


                notEnemys = Players.Where(p => p is PepasFamilyMember);
            }
            target.IsHoax = false;
            // Flight receives a copy of the effects before ResetSkills on the sender's team clears
            // the list below.
            ball.Flight(target, Efects.ToArray());
            foreach (Player _player in Players)
            {
                _player._redyGo = false;
            }
            foreach (Player player in notEnemys)
            {
                player.ResetSkills();
            }

            // The tutorial is shown on the target only until the firstHit key exists in
            // PlayerPrefs.
            if (PlayerPrefs.HasKey("firstHit"))
            {
                VolleyballController.Instance.isFirsHit = false;
            }

            if (VolleyballController.Instance.isFirsHit)
            {
                VolleyballController.Instance._tutor.f_ActiveTutor(target);
            }
        }

        /// <summary>
        /// Last target per team, kept across rallies and passed back into C_ElimnateRandom for the
        /// next pick.
        /// </summary>
        private static DolphinsFamilyMember _lastTargetDelph;
        private static PepasFamilyMember _lastTargetPepas;
    }
}
