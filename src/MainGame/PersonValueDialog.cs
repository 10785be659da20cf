/*
 * Refills the person value list each time the dialog is shown. OnEnable looks up the close button
 * and the list content, initialises the list and fills it with person values, and the close button
 * hides the dialog and plays the click sound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using AcientSoldier.Manager;

namespace AcientSoldier.MainGame
{
    public class PersonValueDialog : MonoBehaviour
    {

        private LanguageManager languageManager;
        private ValueListContent valueListContent = null;
        void Start()
        {
           languageManager = LanguageManager.Instance;
           initUI();
        }

        /// <summary>
        /// OnEnable runs on every activation, and on the first one it runs before Start, so it
        /// fetches the list reference itself.
        /// </summary>
        void OnEnable()
        {
            languageManager = LanguageManager.Instance;
            initUI();
            valueListContent.initScript();
            valueListContent.initAndShowPersonValue();
        }

        private void initUI(){
            Button closeButton = gameObject.transform.Find("closeButton").GetComponent<Button>();
            valueListContent = gameObject.transform.Find("valueList/Viewport/Content").GetComponent<ValueListContent>();

            // initUI runs from both Start and OnEnable, so clearing first keeps a single close
            // handler.
            closeButton.onClick.RemoveAllListeners();
             closeButton.onClick.AddListener(()=>{
                onClickClose();
            });

        }

        private void onClickClose(){
            gameObject.SetActive(false);
            AudioManager.Instance.playAudio(AudioManager.Instance.CLK1,false);
        }
    }
}
