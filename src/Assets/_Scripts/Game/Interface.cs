/*
 * Holds the scene references that the game reads through VolleyballController.Interface: both
 * teams' players, the ball, the pause button, both panels, the score text and the main camera.
 */
using Assets._Scripts.All;
using Assets._Scripts.All.Abstract;
using Assets._Scripts.Game.Panels;
using UnityEngine;
using UnityEngine.UI;

namespace Assets._Scripts.Game
{
    class Interface : MonoBehaviour
    {
        public DolphinsFamilyMember[] Dolphins;
        public PepasFamilyMember[] PepasFamily;
        public Ball Ball;
        public Assets._Scripts.All.Abstract.Button PauseButton;

        public PausePanel PausePanel;
        public WinPanel WinPanel;
        public Text UiScoreText;
        public Camera MainCamera;
    }
}
