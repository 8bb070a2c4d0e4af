/*
 * Runs the volleyball scene. On start it triggers the menu controller's play action. Each frame it
 * watches the shared score, and once either side reaches five it ends the match a single time and
 * then moves on to the next scene after a short delay.
 */
using Assets._Scripts.Game;
using Assets._Scripts.Menu;
using System.Collections;
using UnityEngine;

/// <summary>
/// Отвечает за шаги сцены
/// </summary>
public class SceneValleyController : MonoBehaviour
{
    public C_CloudEffect _clouds;
    public C_TextEffect _text;

    private MenuController menuController;

    private bool gameoverReached = false;

    void Start()
    {
        this.menuController = this.GetComponent<MenuController>();

        this.menuController.PlayButton_Click5();
    }

    void Update()
    {
        //чит
        if (Input.GetKeyDown(KeyCode.F))
        {
            VolleyballController.Instance.Score._firstPlayer += 1;
        }

        if (!gameoverReached)
        {
            if (VolleyballController.Instance.Score._firstPlayer >= 5 ||
                VolleyballController.Instance.Score._secondPlayer >= 5)
            {
                // Set before the coroutine starts, so later frames skip this block even though the
                // score stays at five or more.
                gameoverReached = true;

                VolleyballController.Instance.DoGameOVER();
                StartCoroutine(GameOverFinish());
            }
        }
    }

    private IEnumerator GameOverFinish()
    {

        GameObject.Find("PausePanel").SetActive(false);
        // The in-game panel is hidden and the scene photo step runs only after a one-second wait.
        yield return new WaitForSeconds(1f);
        GameObject.Find("PanelInGame").SetActive(false);
        VolleyballController.Instance.Interface.PausePanel.HidePanel();

        StartCoroutine(StaticParams.Photo("Scene11ValleyBall", "Scene12"));

    }
}
