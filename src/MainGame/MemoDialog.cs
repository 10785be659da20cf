/*
 * Wires the memo dialog's close button. Closing hides the memo background and the dialog, then
 * switches on the night background, night canvas, fire animation and fire light. Each object is
 * looked up by name under UICanvas, BgCanvas or RootGameObject at click time, so a missing object
 * fails only when the button is clicked.
 */
using AcientSoldier.Manager;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = System.Random;


namespace AcientSoldier.MainGame
{
    public class MemoDialog : MonoBehaviour
    {

        LanguageManager languageManager;

        void Start()
        {
            languageManager = LanguageManager.Instance;
            initUI();

        }


        void initUI()
        {
            Button closeButton = GameObject.Find("UICanvas").transform.Find("memoDialog/closeButton").GetComponent<Button>();

            // The listener is added only in Start, once for this component's lifetime.
            closeButton.onClick.AddListener(() =>
            {
                onClickClose();
            });
        }


        void onClickClose()
        {
            // Transform.Find also returns inactive children, which is needed here because the
            // night objects are inactive until this method turns them on.
            Image memoBg = GameObject.Find("UICanvas").transform.Find("memoBg").GetComponent<Image>();
            Image memoDialog = GameObject.Find("UICanvas").transform.Find("memoDialog").GetComponent<Image>();
            Image nightBg = GameObject.Find("BgCanvas").transform.Find("nightBg").GetComponent<Image>();
            Canvas nightCanvas = GameObject.Find("UICanvas").transform.Find("nightCanvas").GetComponent<Canvas>();
            GameObject fireAnimation = GameObject.Find("RootGameObject").transform.Find("fireAnimation").gameObject;
            GameObject fireLight = GameObject.Find("RootGameObject").transform.Find("fireLight").gameObject;



            memoBg.gameObject.SetActive(false);
            memoDialog.gameObject.SetActive(false);
            nightBg.gameObject.SetActive(true);
            nightCanvas.gameObject.SetActive(true);
            fireAnimation.SetActive(true);
            fireLight.SetActive(true);

            // The click sound plays after the scene objects have been switched.
            AudioManager.Instance.playAudio(AudioManager.Instance.CLK1, false);


        }
    }
}
