/*
 * Drives the main menu as a GameController. Both play buttons enter game state and set an easy or
 * hard flag. Easy then starts a random melody. Hard slides the camera down, and on a first start
 * this leads to clouds, then the text effect, then the volleyball's first ball. That chain is
 * wired in GameStart, which must run before a hard start's tween completes. While the exit panel
 * is open, the menu buttons' colliders stay disabled.
 */
using System;

using UnityEngine;

using DG.Tweening;

using Assets._Scripts.All;
using Assets._Scripts.All.Abstract;

using Assets._Scripts.Game;

namespace Assets._Scripts.Menu
{

    internal class MenuController : GameController
    {
        /// <summary>
        /// Static, and set by the last play button pressed: true for easy, false for hard.
        /// </summary>
        public static bool isEasy;

        private static Action PopUnder;
        public string URL = "http://www.studio.example/";
        public static bool IsGame = false;
        public Interface                Interface;

        public C_CloudEffect            _clouds;
        public C_TextEffect             _text;


        public static MenuController Instance;

        protected override void GameStart()
        {
            Instance = this;

            _clouds.OnComplete += () =>
            { _text.f_Start(3); };
            _text.OnComplete += () =>
            { VolleyballController.Instance.InitBall(null, null); };
        }
        protected override void ButtonInitor()
        { }
        protected override void SelectebleInit()
        { }
        protected override void GameInitor()
        {
            // Each open or hide toggles all buttons outright, so repeated opens are not counted.
            Interface.ExitPanel.OnOpen += () => EnabledButtons(false);
            Interface.ExitPanel.OnHide += () => EnabledButtons(true);
        }
        protected override void PlaginInitor()
        {
            
        }

        public void PlayButton_Click2()
        {
            C_SoundController.f_PlaySound("menu2");
            isEasy = true;
            _state = GameState.Game;
            IsGame = true;

            for (int i = 0; i < 3; i++)
                DolphinsFamilyMember.Probability = 1.0f;

            C_MelodyController.Instance.f_PlayNewRandomMelody();
        }
        public void PlayButton_Click5()
        {
            C_SoundController.f_PlaySound("menu2");
            isEasy = false;
            _state = GameState.Game;
            IsGame = true;

            for (int i = 0; i < 3; i++)
                DolphinsFamilyMember.Probability = 1.0f;

            // Moves only x and y to (0, -0.4) over half a second at constant speed, keeping the
            // camera's current z. The false argument turns off snapping to whole units.
            Camera.main.transform.DOMove(
                new Vector3(0, -0.4f, Camera.main.transform.position.z), 
                0.5f, false).
                SetEase(Ease.Linear).OnComplete(() =>
            {
                // Without a first start, nothing follows the camera move.
                if (VolleyballController.isFirstStart) _clouds.f_Start();
            });
        }
        public void RateButton_Click()
        {
            
        }
        public void SiteButton_Click()
        {
            Application.OpenURL("market://search?q=pub:Example+Studio");
        }
        public void ExitButton_Click()
        {
            Interface.ExitPanel.ShowPanel();
        }
        public void f_Site() {
			Application.OpenURL(URL); }
        public void f_Rate() { Application.OpenURL("market://details?id=com.example.babyball"); }
        public void BuyButton_Click() { }
        public void f_Exit() {}
        private void EnabledButtons(bool enable)
        {
            // Every listed button needs a BoxCollider2D, or the enabled access throws. Disabled
            // colliders are skipped by 2D raycasts.
            foreach (var button in Interface.Buttons)
            {
                button.GetComponent<BoxCollider2D>().enabled = enable;
            }
        }
    }
}
