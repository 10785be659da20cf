/*
 * A panel that shows a value record through ValueListContent and hides itself when its close
 * button is clicked. Both Start and OnEnable run initUI. Unity calls OnEnable before Start on the
 * first activation, so the references are ready before the record is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using AcientSoldier.Manager;
using UnityEngine.SceneManagement;


namespace AcientSoldier.MainGame
{
    public class EventRecordDialog : MonoBehaviour
    {
        LanguageManager languageManager;

        ValueListContent valueListContent = null;

        private void Start()
        {
            languageManager = LanguageManager.Instance;
            initUI();
        }

        /// <summary>
        /// Runs again on every show so the value record is rebuilt from current values; each call
        /// replaces the close listener.
        /// </summary>
        void OnEnable()
        {
            languageManager = LanguageManager.Instance;
            initUI();
            valueListContent.initScript();
            valueListContent.initAndShowEventRecordValue();
        }


        void initUI()
        {
            // These lookups are relative to this panel, so it must have closeButton and
            // valueList/Viewport/Content children.
            Button button = transform.Find("closeButton").GetComponent<Button>();
            valueListContent = transform.Find("valueList/Viewport/Content").GetComponent<ValueListContent>();

            // initUI runs in Start and in every OnEnable, so clearing first keeps exactly one
            // close listener.
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            {
                onClickClose();
            });
        }

        void onClickClose()
        {
            // Deactivating the panel means the next SetActive(true) fires OnEnable again and
            // rebuilds the record.
            gameObject.SetActive(false);
            AudioManager.Instance.playAudio(AudioManager.Instance.CLK1, false);


        }
    }
}
