/*
 * Keeps the screen awake and loads a named scene after showing the loading object; sceneChange and
 * buttonPressed behave the same.
 */
using UnityEngine;

namespace Assets.Script.Guidence
{
    public class Guidence : MonoBehaviour
    {
        public GameObject loading;
        // Start is called before the first frame update
        void Start()
        {
            loading.SetActive(false);
            // A global setting that stays in force after this scene unloads.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }

        public void sceneChange(string scene)
        {

            loading.SetActive(true);
            UnityEngine.SceneManagement.SceneManager.LoadScene(scene);


        }

        public void buttonPressed(string scene)
        {


            loading.SetActive(true);

            UnityEngine.SceneManagement.SceneManager.LoadScene(scene);


        }

    }
}
