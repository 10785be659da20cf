/*
 * Sets up the end screen once the scene starts. Start fetches the language and audio singletons
 * and then fills the author text and wires the restart button. Pressing restart resets the current
 * scene index in ValueManager to 0, loads the "welcom" scene asynchronously and plays the click
 * sound.
 */
using AcientSoldier.Manager;
using AcientSoldier.Utils;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace AcientSoldier.End
{
    public class UICanvas : MonoBehaviour
    {
        LanguageManager languageManager;
        AudioManager audioManager = null;
        // Start is called before the first frame update
        void Start()
        {
            languageManager = LanguageManager.Instance;
            audioManager = AudioManager.Instance;

            initUI();

        }

        private void initUI()
        {
            Text authorText = GameObject.Find("UICanvas").transform.Find("authorText").GetComponent<Text>();
            authorText.text = languageManager.getAString("000049");
            Button restartButton = GameObject.Find("UICanvas").transform.Find("restartButton").GetComponent<Button>();
            // The listener uses audioManager when it is clicked, not when it is added, so initUI
            // must run after Start has filled that field; otherwise the click would reach a null
            // reference.
            restartButton.onClick.AddListener(delegate { onClickPre(); audioManager.playAudio(audioManager.CLK1, false); });

        }
        private void onClickPre()
        {
            ValueManager.Instance.curScene = 0;
            SceneManager.LoadSceneAsync("welcom");
        }
    }
}
