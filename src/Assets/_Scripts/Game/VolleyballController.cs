/*
 * Scene controller for the volleyball match. It exposes itself as the static Instance, owns the
 * Score, and reacts to every ball fall through Player.OnBallFall by awarding a point, then either
 * ending the match on a win or serving the ball again to a dolphin. GameInitor must run before
 * anything reads Instance or Score. It also wires the pause panel so that opening it freezes the
 * ball and the menu text tween, and hiding it resumes them. OnDestroy undoes the static
 * subscription and state.
 */
using Assets._Scripts.All;
using Assets._Scripts.All.Abstract;
using Assets._Scripts.Game.Code;
using Assets._Scripts.Menu;
using DG.Tweening;
using FenveFen;
using System;
using System.Linq;
using UnityEngine;

namespace Assets._Scripts.Game
{
    class VolleyballController : GameController
    {
        public static VolleyballController Instance;
        /// <summary>
        /// Looks the component up on _Interface once and caches it for later calls.
        /// </summary>
        public Interface Interface
        {
            get
            {
                if (!_interface)
                {
                    _interface = _Interface.GetComponent<Interface>();
                }
                return _interface;
            }
        }
        
        public Score Score;

        private SelectSelecteble<Player> _selecteble;
        private Interface _interface;
        private float _upper;

        public static Player _whoSubmit;
        public static bool isFirstStart;
        public C_Krab _krab;

        private Action _action;
        public GameObject _effects;
        public C_Tuturial _tutor;
        public bool isFirsHit;

        protected override void GameInitor()
        {
            if (PlayerPrefs.HasKey("firstHit"))
            {
                isFirsHit = false;
            }
            isFirstStart = true;
            Instance = this; 
            Score = new Score();
            
            Player.OnBallFall += InitBall;
            Interface.PausePanel.OnOpen += () =>
            {
                MenuController.Instance._text.isPause = true;
                MenuController.Instance._text.transform.DOPause();
            };
            Interface.PausePanel.OnHide += () =>
            {
                GameEnable(true);
                MenuController.Instance._text.isPause = false;
                MenuController.Instance._text.transform.DOPlay();
            };

            _upper = -Interface.MainCamera.ScreenToWorldPoint(Vector3.zero).y;
            
        }

        private void Win()
        {
            // FirstPlayer grows when the ball falls at a dolphin, so the celebration particles
            // play only when the Pepas side leads.
            if (Score.FirstPlayer > Score.SecondPlayer)
            {
                for (int i = 0; i < _effects.transform.childCount; i++)
                {
                    _effects.transform.GetChild(i).GetComponent<ParticleSystem>().Play();
                }
            }

            Interface.Ball.gameObject.SetActive(false);
            Interface.Ball._shadow.enabled = false;
            Interface.WinPanel.ShowPanel();
            SoundEffectsController.Play_By_Name_Delayed("count");
        }

        /// <summary>
        /// Works like Win but always plays the particles and shows no win panel.
        /// </summary>
        public void DoGameOVER()
        {
            for (int i = 0; i < _effects.transform.childCount; i++)
            {
                _effects.transform.GetChild(i).GetComponent<ParticleSystem>().Play();
            }

            Interface.Ball.gameObject.SetActive(false);
            Interface.Ball._shadow.enabled = false;
            SoundEffectsController.Play_By_Name_Delayed("count");
        }

        private void OnDestroy()
        {
            Instance = null;
            Score = new Score();
            // The event is static, so without unsubscribing it would keep calling into this
            // destroyed controller.
            Player.OnBallFall -= InitBall;
        }


        private void Update()
        {
            _selecteble.Select();
            // Escape returns to the main menu only while the state is Game.
            if (Input.GetKey(KeyCode.Escape) && _state == GameState.Game)
            {
                SceneLoader.Instance.SwitchToScene(Scenes.MainMenu);
            }
        }

        protected override void GameStart()
        {
            // Only in single-player mode are all dolphins made Active at start.
            if (!CrossSetings.MenuSetings.IsSingle)
                return;

            foreach (DolphinsFamilyMember player in Interface.Dolphins)
            {
                player.State = PlayerState.Active;
            }
        }

        protected override void ButtonInitor()
        {
        }
        protected override void SelectebleInit()
        {
            _selecteble = new SelectSelecteble<Player>();
        }

        protected override void PlaginInitor()
        {
        }

        public void GameEnable(bool enable)
        {
            if (enable)
            {
                Interface.Ball.Restore();
            }
            else
            {
                Interface.Ball.Pause();
            }
        }

        public void InitBall(object sender, EventArgs eventArgs)
        {
            // Each point restores the dolphins' Probability to 0.995 until the human team's next
            // catch changes it.
            DolphinsFamilyMember.Probability = 0.995f;

            _whoSubmit = null;


            // The sender is the player the ball fell at, so a fall at a Pepas member is a point
            // for SecondPlayer and a fall at a dolphin is a point for FirstPlayer.
            if (sender is PepasFamilyMember)
            {
                Score.SecondPlayer++;
                _krab.f_KrabGol();
            }
            else if (sender is DolphinsFamilyMember)
            {
                Score.FirstPlayer++;
                _krab.f_KrabGol();
            }

            // After a win no new serve is made; the pause panel's restart handler brings the ball
            // back.
            if (Score.IsWin())
            {
                Win();
                return;
            }

            // The first serve after isFirstStart is set starts at (0, 7, 1); later serves start at
            // the origin with z 1.
            if (!isFirstStart)
            {
                Interface.Ball.Position = new Vector3(0f, 0f, 1);
            }
            else
            {
                Interface.Ball.Position = new Vector3(0f, 7f, 1);
                isFirstStart = false;
            }

            Interface.Ball.transform.localScale = Vector3.one;

            Feature.Invoke(0f,
                () =>
                {                 
                    // Every player that is not a Pepas member is a dolphin, so each serve goes to
                    // a dolphin picked by Some().
                    var ls = Interface.Dolphins.Cast<Player>().ToList();
                    ls.AddRange(Interface.PepasFamily.Cast<Player>().ToList());
                    Player player = ls.Where(p => !(p is PepasFamilyMember)).ToList().Some();
                    Interface.Ball.Flight(player);
                }
            );
        }
    }
}
