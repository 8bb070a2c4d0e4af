/*
 * Keeps the on-screen score text in step with VolleyballController's Score by writing it once at
 * Start and again on every OnScoreChange, and shows the dolphins' skill buttons only in two-player
 * mode.
 */
using Assets._Scripts.All;
using Assets._Scripts.Game.Code;
using UnityEngine;
using UnityEngine.UI;

namespace Assets._Scripts.Game.Ui
{
    class Ui : MonoBehaviour
    {

        public GameObject DolphinSkisl;

        private void Start()
        {
            ScoreUpdate(VolleyballController.Instance.Score);
            VolleyballController.Instance.Score.OnScoreChange += ScoreUpdate;
            DolphinSkisl.SetActive(!CrossSetings.MenuSetings.IsSingle);
        }

        private void ScoreUpdate(Score score)
        {
            VolleyballController.Instance.Interface.UiScoreText.text = score.ToString(CrossSetings.MenuSetings.IsSingle ? Score.Parameters.Parameters0 : Score.Parameters.Parameters1);
        }
    }
}
