/*
 * This is the pause and end-of-match panel. Showing it writes the score, picks the play/restart
 * sprite according to whether the match is won, and pauses the ball through
 * VolleyballController.GameEnable(false). Hiding goes through the base Panel, whose OnHide
 * subscribers in VolleyballController resume the ball. The play/restart handler either just hides
 * the panel or, after a win, also resets the score, clouds, particle effects and ball for a new
 * match.
 */
using Assets._Scripts.All;
using Assets._Scripts.All.Abstract;
using Assets._Scripts.Menu;
using FenveFen;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets._Scripts.Game.Panels
{
    public class PausePanel : Panel 
    {
        public Text ScoreText;
        public Image PlayRestartButton;
        public Sprite[] ButtonSprites;

        public override void ShowPanel()
        {
            ScoreText.text = VolleyballController.Instance.Score.ToString(CrossSetings.MenuSetings.IsSingle ? Code.Score.Parameters.Parameters0 : Code.Score.Parameters.Parameters1);
            // ButtonSprites needs at least two entries: index 0 is shown after a win (restart) and
            // index 1 otherwise (resume).
            PlayRestartButton.sprite = VolleyballController.Instance.Score.IsWin() ? ButtonSprites[0] : ButtonSprites[1];
            VolleyballController.Instance.GameEnable(false);
            
            base.ShowPanel();
        }

        /// <summary>
        /// Works like ShowPanel() but also keeps the clicked collider disabled while the panel is
        /// open, so that collider cannot open the panel again until it is hidden.
        /// </summary>
        public void ShowPanel(Collider2D sender)
        {
            sender.enabled = false;
            // The handler re-enables the collider on hide and then unsubscribes both its parts,
            // so later hides do not touch this sender again.
            System.Action del = () => sender.enabled = true;
            del += () => OnHide -= del;
            OnHide += del;

            ScoreText.text = VolleyballController.Instance.Score.ToString(CrossSetings.MenuSetings.IsSingle ? Code.Score.Parameters.Parameters0 : Code.Score.Parameters.Parameters1);
            PlayRestartButton.sprite = VolleyballController.Instance.Score.IsWin() ? ButtonSprites[0] : ButtonSprites[1];
            VolleyballController.Instance.GameEnable(false);

            base.ShowPanel();
        }

        public void OnMenu_ButtonClick()
        {
            GameController._state = GameState.Menu;
            MenuController.IsGame = false;
            SceneLoader.Instance.SwitchToScene(Scenes.MainMenu);
        }

        public void OnPlayRestart_ButtonClick()
        {
            if (VolleyballController.Instance.Score.IsWin())
            {
                // Setting isFirstStart makes the next serve in InitBall start from height 7 again.
                VolleyballController.isFirstStart = true;
                HidePanel();
                GameController._state = GameState.Game;
                VolleyballController.Instance.Score.FirstPlayer = 0;
                VolleyballController.Instance.Score.SecondPlayer = 0;
                MenuController.Instance._clouds.f_ReturnToStartPos();
                MenuController.Instance._clouds.f_Start();

                for (int i = 0; i < VolleyballController.Instance._effects.transform.childCount; i++)
                {
                    VolleyballController.Instance._effects.transform.GetChild(i).GetComponent<ParticleSystem>().Stop();
                }
                
                // Win switched off the ball and its shadow, so they are turned back on here for
                // the new match.
                VolleyballController.Instance.Interface.Ball.gameObject.SetActive(true);
                VolleyballController.Instance.Interface.Ball._shadow.enabled = true;
            }
            else
            {
                HidePanel();
            }
        }
    }
}
