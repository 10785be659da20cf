/*
 * Drives the daytime event loop of the main game. On Start it caches the managers and scene
 * objects and restores the current event, the day or night view and the event button state.
 * turnToNextEvent records the chosen decision and moves EventManager to the next event. It then
 * applies that event at once, or, if the event has a process, first runs a coroutine that fills a
 * progress slider while the event button is disabled. Applying an event runs its effect,
 * recomputes day or night and the date, refreshes the view, appends the event id to the memo's EVT
 * list and checks for an achievement.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using AcientSoldier.Manager;
using AcientSoldier.GenralComponent;

namespace AcientSoldier.MainGame
{
    public class UICanvas : MonoBehaviour
    {
        private Image dayBg = null;

        private Image nightBg = null;

        private Canvas nightCanvas = null;

        private GameObject fireAnimation = null;
        private GameObject fireLight = null;

        private Slider eventSlider;
        private Text eventProcessText;

        private ValueManager valueManager = null;

        private EventManager eventManager = null;

        private LanguageManager languageManager = null;

        private AudioManager audioManager = null;

        private EventButton eventButtonScript = null;
        private EventDialog eventDialogScript = null;

        private GeneralPopModal generalPopModal = null;

        private bool isSlider = false;
        void Start()
        {
            valueManager = ValueManager.Instance;
            eventManager = EventManager.Instance;
            audioManager = AudioManager.Instance;
            languageManager = LanguageManager.Instance;
           initUI();
        }

        private void initUI(){
            dayBg = GameObject.Find("BgCanvas").transform.Find("dayBg").GetComponent<Image>();
            nightBg = GameObject.Find("BgCanvas").transform.Find("nightBg").GetComponent<Image>();
            nightCanvas = GameObject.Find("UICanvas").transform.Find("nightCanvas").GetComponent<Canvas>();
            fireAnimation = GameObject.Find("RootGameObject").transform.Find("fireAnimation").gameObject;
            fireLight = GameObject.Find("RootGameObject").transform.Find("fireLight").gameObject;
            eventSlider = GameObject.Find("UICanvas").transform.Find("eventSlider").GetComponent<Slider>();
            eventProcessText = GameObject.Find("UICanvas").transform.Find("eventSlider/eventProcessText").GetComponent<Text>();
            eventButtonScript = GameObject.Find("UICanvas").transform.Find("eventButton").GetComponent<EventButton>();
            eventDialogScript = GameObject.Find("UICanvas").transform.Find("eventDialog").GetComponent<EventDialog>();
            generalPopModal  = GameObject.Find("UICanvas").transform.Find("generalPopModal").GetComponent<GeneralPopModal>();

            // The pop modal is initialised and then hidden, and judgeAchievement reuses it later.
            generalPopModal.initScript();
            generalPopModal.gameObject.SetActive(false);

            eventSlider.gameObject.SetActive(false);
            // Restores the view for the event and day-or-night state the memo already holds,
            // without running any effect.
            eventDialogScript.setEvent();
            setDayOrNight();
            eventButtonScript.turnToDownStatus();
        }

        public void turnToNextEvent(string selectedDecisionId){
            // The id "-1" skips storing a decision and never runs the process slider: the event is
            // recorded, advanced and applied straight away.
            if(selectedDecisionId == "-1"){
                eventManager.recordEvent();
                eventManager.getNextEvent();
                executeEvent();
            }
            else{
                // The decision id is stored before recordEvent and getNextEvent are called.
                // isHasProcess is checked after getNextEvent, so it decides for the event just
                // reached.
                eventManager.curSelectedDecisionId = selectedDecisionId;
                eventManager.recordEvent();
                eventManager.getNextEvent();
                if(eventManager.isHasProcess()){
                    executeProcessOneTime();
                }
                else{
                    executeEvent();
                }
            }
        }

        /// <summary>
        /// setDayOrNight reads DON only after computeDayOrNightAndComputeDate has run, and the id
        /// added to EVT is the curEventId present after getNextEvent.
        /// </summary>
        private void executeEvent(){
            eventManager.executeEffect();
            eventManager.computeDayOrNightAndComputeDate();
            setDayOrNight();
            eventDialogScript.setEvent();
            eventButtonScript.turnToDownStatus();
            addEventToEVT();

            judgeAchievement();
        }

        private void judgeAchievement(){
            string achievementName = eventManager.judgeAchievement();
            // Only a result other than the literal string "null" produces a tips modal, with the
            // name placed between the 000056 and 0000555 texts.
            if(achievementName != "null"){
                generalPopModal.showTipsPopModal(languageManager.getAString("000056")+achievementName+languageManager.getAString("0000555"));
            }
        }

        private void addEventToEVT(){
            valueManager.curMemo.CurrentApplicationInfo.EVT.Add(eventManager.curEventId);
        }

        /// <summary>
        /// Disables the event button so no second event can start while the slider runs. It also
        /// shows the slider with the process description, switches the button to its up status and
        /// starts the PRK sound.
        /// </summary>
        private void coroutinePreEvent(){
            Button eventButton = GameObject.Find("UICanvas").transform.Find("eventButton").GetComponent<Button>();
            eventButton.interactable = false;
            eventSlider.gameObject.SetActive(true);
            eventProcessText.text = eventManager.getProcessDescription();
            eventButtonScript.turnToUpStatus();
            audioManager.playAudio(audioManager.PRK,false);
        }
        
        /// <summary>
        /// Applies the event only once the slider is full, then re-enables the button, hides the
        /// slider and stops PRK.
        /// </summary>
        private void coroutinePostEvent(){
            executeEvent();
            Button eventButton = GameObject.Find("UICanvas").transform.Find("eventButton").GetComponent<Button>();
            eventButton.interactable = true;
            eventSlider.gameObject.SetActive(false);
            audioManager.stopAudio(audioManager.PRK);
        }
        private void executeProcessOneTime(){
            // Adding 0.01 every 0.1 s takes about 100 steps, roughly ten seconds, plus the 0.5 s
            // pause in syncCoroutine.
            StartCoroutine(syncCoroutine(0.01f,0.1f));
        }

        private IEnumerator syncCoroutine(float lerp,float time){
            coroutinePreEvent();

                    yield return new WaitForSeconds(0.5f);

                    StartCoroutine(sliderPush(lerp,time));

                    // sliderPush runs as its own coroutine, and this one only checks each frame
                    // until the slider reaches 1.
                    yield return new WaitUntil(()=>{ return eventSlider.value >= 1;});

                    coroutinePostEvent();
        }

        private IEnumerator sliderPush(float lerp,float time){
            // The value is reset to 0 on every run, and the loop ends once it is 1 or more.
            // WaitForSeconds uses scaled time, so a time scale of zero stalls the fill.
            eventSlider.value = 0;
            while(eventSlider.value < 1){
                yield return new WaitForSeconds(time);
                eventSlider.value += lerp;
            }
        }

        private void setDayOrNight(){
            // A DON value of "000012" selects the day set. Any other value shows the night
            // background, the night canvas and both fire objects.
            if(valueManager.curMemo.CurrentApplicationInfo.DON == "000012"){
                dayBg.gameObject.SetActive(true);
                nightBg.gameObject.SetActive(false);
                nightCanvas.gameObject.SetActive(false);
                fireAnimation.SetActive(false);
                fireLight.SetActive(false);
            }
            else{
                dayBg.gameObject.SetActive(false);
                nightBg.gameObject.SetActive(true);
                nightCanvas.gameObject.SetActive(true);
                fireAnimation.SetActive(true);
                fireLight.SetActive(true);
            }
        }
    }
}
