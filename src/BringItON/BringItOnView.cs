/*
 * Stores 1 under the Begin preference, then loads the scene named by the button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Script.BringItON
{
    public class BringItOnView : MonoBehaviour
    {

        public void buttonClicked(string scene)
        {
            PlayerPrefs.SetInt("Begin", 1);
            SceneManager.LoadScene(scene);
        }
    }
}
