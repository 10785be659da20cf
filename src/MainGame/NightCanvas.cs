/*
 * Drives the night-time screen of the main game. On Start it fetches the language and audio
 * singletons, looks up the night buttons and the dialogs under the UICanvas object, hides those
 * dialogs, and wires each button to a handler followed by a click sound. The person, object and
 * fire buttons only activate their value dialogs, whose own OnEnable code fills them. The news
 * button hands off to TalkingDialog, which needs the initScript call made here first. The memo
 * button swaps the night scene for the memo view, and the back and advert buttons act only from
 * the shared pop modal's callback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using AcientSoldier.Manager;
using AcientSoldier.GenralComponent;
using UnityEngine.SceneManagement;

namespace AcientSoldier.MainGame
{
    public class NightCanvas : MonoBehaviour
    {
        AudioManager audioManager = null;

        private LanguageManager languageManager;

        private Image memoDialog = null;

        private Image newsTalkingDialog = null;

        private Image memoBg = null;

        private Image personValueDialog = null;

        private Image objectValueDialog = null;

        private Image eventRecordValueDialog = null;

        private GeneralPopModal generalPopModal = null;

        private TalkingDialog talkingDialog = null;

        void Start()
        {
           languageManager = LanguageManager.Instance;
           audioManager = AudioManager.Instance;
           initUI();
        }

        /// <summary>
        /// Each lookup starts with GameObject.Find("UICanvas"), which only finds active objects,
        /// and then uses Transform.Find, which also reaches inactive children. That lets the
        /// dialogs be found even if they are saved hidden. The paths must match the hierarchy
        /// exactly, including "filreButton".
        /// </summary>
        private void initUI(){
            Debug.Log("initUI");
           Button personButton = GameObject.Find("UICanvas").transform.Find("nightCanvas/personButton").GetComponent<Button>();
           Button objectButton = GameObject.Find("UICanvas").transform.Find("nightCanvas/objectButton").GetComponent<Button>();
           Button newsButton = GameObject.Find("UICanvas").transform.Find("nightCanvas/newsButton").GetComponent<Button>();
           Button fireButton = GameObject.Find("UICanvas").transform.Find("nightCanvas/filreButton").GetComponent<Button>();
           Button memoButton = GameObject.Find("UICanvas").transform.Find("nightCanvas/memoButton").GetComponent<Button>();
           Button preSceneButton = GameObject.Find("UICanvas").transform.Find("nightCanvas/preSceneButton").GetComponent<Button>();
           Button advButton = GameObject.Find("UICanvas").transform.Find("nightCanvas/adverTreasureButton").GetComponent<Button>();
           
           memoDialog = GameObject.Find("UICanvas").transform.Find("memoDialog").GetComponent<Image>();
           memoBg = GameObject.Find("UICanvas").transform.Find("memoBg").GetComponent<Image>();
           newsTalkingDialog = GameObject.Find("UICanvas").transform.Find("newsTalkingDialog").GetComponent<Image>();
           personValueDialog = GameObject.Find("UICanvas").transform.Find("personValueDialog").GetComponent<Image>();
           objectValueDialog = GameObject.Find("UICanvas").transform.Find("objectValueDialog").GetComponent<Image>();
           eventRecordValueDialog = GameObject.Find("UICanvas").transform.Find("eventRecordValueDialog").GetComponent<Image>();
           generalPopModal = GameObject.Find("UICanvas").transform.Find("generalPopModal").GetComponent<GeneralPopModal>();
           // This is the TalkingDialog component on the same newsTalkingDialog object whose Image
           // is cached above.
           talkingDialog = GameObject.Find("UICanvas").transform.Find("newsTalkingDialog").GetComponent<TalkingDialog>();

           // Both scripts are initialised before their objects are deactivated below.
           // TalkingDialog has no Start of its own, so its text field and next-button listener
           // exist only after this call.
           generalPopModal.initScript();
           talkingDialog.initScript();

           // Every dialog starts hidden, and the button handlers below are what open them.
           memoBg.gameObject.SetActive(false);
           memoDialog.gameObject.SetActive(false);
           newsTalkingDialog.gameObject.SetActive(false);
           personValueDialog.gameObject.SetActive(false);
           objectValueDialog.gameObject.SetActive(false);
           eventRecordValueDialog.gameObject.SetActive(false);
           generalPopModal.gameObject.SetActive(false);

            // Each listener runs its handler first and then plays CLK1, so the click sound also
            // plays when the handler only opens a modal.
            personButton.onClick.AddListener(()=>{
                onClickPerson();
                audioManager.playAudio(audioManager.CLK1,false);
            });
            objectButton.onClick.AddListener(()=>{
                onClickObject();
                audioManager.playAudio(audioManager.CLK1,false);
            });
            newsButton.onClick.AddListener(()=>{
                onClickNews();
                audioManager.playAudio(audioManager.CLK1,false);
            });
            fireButton.onClick.AddListener(()=>{
                onClickFire();
                audioManager.playAudio(audioManager.CLK1,false);
            });
            memoButton.onClick.AddListener(()=>{
                onClickMemo();
                audioManager.playAudio(audioManager.CLK1,false);
            });
            preSceneButton.onClick.AddListener(()=>{
                onClickPre();
                audioManager.playAudio(audioManager.CLK1,false);
            });
            advButton.onClick.AddListener(()=>{
                onClickAdv();
                audioManager.playAudio(audioManager.CLK1,false);
            });

        }

        private void onClickPerson(){
            personValueDialog.gameObject.SetActive(true);
        }

        private void onClickObject(){
            objectValueDialog.gameObject.SetActive(true);
        }    

        /// <summary>
        /// Unlike the other dialogs, news opens through TalkingDialog.showDialog, which rebuilds
        /// its paragraphs before activating the object.
        /// </summary>
        private void onClickNews(){
            talkingDialog.showDialog();
        }

        private void onClickFire(){
            eventRecordValueDialog.gameObject.SetActive(true);
        }

        /// <summary>
        /// Switches from the night scene to the memo view: the memo background and dialog are
        /// shown, then the night background, the night canvas and both fire objects are hidden.
        /// These objects are looked up again on each click, and the fire objects live under
        /// RootGameObject rather than UICanvas.
        /// </summary>
        private void onClickMemo(){
            Image memoBg = GameObject.Find("UICanvas").transform.Find("memoBg").GetComponent<Image>();
            Image memoDialog = GameObject.Find("UICanvas").transform.Find("memoDialog").GetComponent<Image>();
            Image nightBg = GameObject.Find("BgCanvas").transform.Find("nightBg").GetComponent<Image>();
            Canvas nightCanvas = GameObject.Find("UICanvas").transform.Find("nightCanvas").GetComponent<Canvas>();
            GameObject fireAnimation = GameObject.Find("RootGameObject").transform.Find("fireAnimation").gameObject;
            GameObject fireLight = GameObject.Find("RootGameObject").transform.Find("fireLight").gameObject;
            memoBg.gameObject.SetActive(true);
            memoDialog.gameObject.SetActive(true);

            nightBg.gameObject.SetActive(false);
            nightCanvas.gameObject.SetActive(false);
            fireAnimation.SetActive(false);
            fireLight.SetActive(false);
        }
        private void onClickPre(){
            // Nothing changes until the modal invokes this callback. The callback then resets the
            // scene index to 0 and loads the welcom scene asynchronously.
            generalPopModal.showAskingPopModal(languageManager.getAString("000017"),(bool boflag)=>{
                ValueManager.Instance.curScene = 0;
                SceneManager.LoadSceneAsync("welcom");
            });
        }

        private void onClickAdv(){
            // In the modal callback the reward ad starts loading and showAdv is scheduled two
            // seconds later. Invoke finds the method by its string name, so renaming showAdv
            // breaks this call without a compile error.
            generalPopModal.showAskingPopModal(languageManager.getAString("000054"),(bool boflag)=>{
                Manager.Example.Instance.LoadRewardAd();
                Invoke("showAdv",2);
            });
        }

        /// <summary>
        /// The reward string from EventManager is fetched only inside the showReward callback and
        /// is appended to the 000055 text in a tips modal.
        /// </summary>
        private void showAdv(){
            Manager.Example.Instance.showReward(()=>{
                string rewardNum = EventManager.Instance.getAdReward();
                generalPopModal.showTipsPopModal(languageManager.getAString("000055") + rewardNum);
            });
        }
    }
}
