using AcientSoldier.Manager;
using UnityEngine;

namespace AcientSoldier.Title
{
    public class UICanvas : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {
            trans();
        }
        /// <summary>
        /// Starts loading the welcome scene as soon as this title scene starts.
        /// </summary>
        public void trans() {
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("welcom");
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
