/*
 * Base of the scene controllers. Awake runs the set-up hooks, so the controller is ready before any
 * other object's Start; GameStart follows in Start, once every object of the scene has woken.
 */
using UnityEngine;

namespace Assets._Scripts.All.Abstract
{
    public abstract class GameController : MonoBehaviour
    {
        public static GameState _state;
        public GameObject _Interface;

        protected abstract void GameInitor();
        protected abstract void GameStart();
        protected abstract void ButtonInitor();
        protected abstract void SelectebleInit();
        protected abstract void PlaginInitor();

        protected void Awake()
        {
            GameInitor();
            ButtonInitor();
            SelectebleInit();
            PlaginInitor();
        }

        protected void Start()
        {
            GameStart();
        }
    }
}
