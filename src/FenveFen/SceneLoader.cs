/*
 * Switches to a build scene by its Scenes member, whose name is the scene's name. There is no
 * screen to animate here, so every transition method loads the scene at once.
 */
using UnityEngine.SceneManagement;

namespace FenveFen
{
    public class SceneLoader
    {
        public enum TransitionMethod
        {
            None,
            Tween
        }

        private static SceneLoader instance;
        public static SceneLoader Instance
        {
            get
            {
                if (instance == null)
                    instance = new SceneLoader();
                return instance;
            }
        }

        public void SwitchToScene(Scenes scene, TransitionMethod method = TransitionMethod.None)
        {
            SceneManager.LoadScene(scene.ToString());
        }
    }
}
