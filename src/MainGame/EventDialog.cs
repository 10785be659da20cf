/*
 * Fills the event dialog with the current event's title, description and decision buttons, all
 * read from EventManager. Start caches the two Text components and the DecisionListContent on the
 * decision list's Content object. setEvent depends on those cached references, so it can only work
 * after Start has run.
 */
using AcientSoldier.Manager;
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = System.Random;


namespace AcientSoldier.MainGame
{
    public class EventDialog : MonoBehaviour
    {
        EventManager eventManager = null;
        LanguageManager languageManager = null;

        DecisionListContent decisionListContent = null;

        Text eventTitleText = null;
        Text eventDescriptionText = null;

        void Start()
        {
            eventManager = EventManager.Instance;
            initUI();
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        void initUI()
        {
            eventTitleText = GameObject.Find("UICanvas").transform.Find("eventDialog/eventTitleText").GetComponent<Text>();
            eventDescriptionText = GameObject.Find("UICanvas").transform.Find("eventDialog/eventDescriptionText").GetComponent<Text>();
            decisionListContent = GameObject.Find("UICanvas").transform.Find("eventDialog/decisionList/Viewport/Content").GetComponent<DecisionListContent>();


        }

        public void setEvent()
        {
            eventTitleText.text = eventManager.getEventTitle();
            eventDescriptionText.text = eventManager.getEventDescription();
            // The decision buttons are rebuilt on every call, and showDecisions destroys the
            // buttons from the previous event.
            decisionListContent.showDecisions();
        }

    }
}
