/*
 * Builds the clickable decision buttons inside the event dialog's scroll list. Start caches the
 * manager singletons and the UICanvas component, then sets the grid cell width to the list's
 * width. showDecisions destroys the previous buttons and adds one button per decision name from
 * EventManager, or a single button with the no-decision text. A click plays a sound and hands
 * UICanvas.turnToNextEvent the decision id at the same position as the clicked button. Because of
 * this, the order of lists must match the order of the name and id lists.
 */
using AcientSoldier.Manager;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = System.Random;


namespace AcientSoldier.MainGame
{
    public class DecisionListContent : MonoBehaviour
    {
        public Button itemPrefab;
        List<Button> lists = null;
        UIService uiService = null;
        LanguageManager languageManager = null;
        ValueManager valueManager = null;
        EventManager eventManager = null;
        UICanvas uiCanvas = null;
        void Start()
        {
            uiService = new UIService();
            languageManager = LanguageManager.Instance;
            valueManager = ValueManager.Instance;
            eventManager = EventManager.Instance;
            uiCanvas = GameObject.Find("UICanvas").GetComponent<UICanvas>();


            initUI();
        }

        void initUI()
        {
            RectTransform decisionList = GameObject.Find("UICanvas").transform.Find("eventDialog/decisionList").GetComponent<RectTransform>();
            GridLayoutGroup content = GameObject.Find("UICanvas").transform.Find("eventDialog/decisionList/Viewport/Content").GetComponent<GridLayoutGroup>();

            // Each cell is as wide as the visible list and a fixed 40 units tall, so decisions
            // stack as full-width rows.
            content.cellSize = new Vector2(decisionList.rect.width, 40);
        }

        public void showDecisions()
        {
            // ClearList also creates the list that AddItem appends to, so it must run before any
            // AddItem call.
            ClearList();

            bool isHasDecision = eventManager.isHasDecision();
            if (isHasDecision)
            {
                List<string> decisionNameList = eventManager.getDecisionNameList();
                for (int i = 0; i < decisionNameList.Count; i++)
                {
                    AddItem(decisionNameList[i]);
                }
            }
            else
            {
                // With no decisions, one button still appears so the player can move on.
                AddItem(eventManager.getEventNoneDeciButtonDescri());
            }
        }

        private void AddItem(string decisionName)
        {
            Button item = Instantiate(itemPrefab, transform);
            item.GetComponentInChildren<Text>().text = decisionName;
            // The lambda captures the button itself, so its index is looked up at click time
            // rather than fixed when the button is made.
            item.onClick.AddListener(() => { onClickTurnToNextEvent(item); });
            lists.Add(item);
        }

        void onClickTurnToNextEvent(Button obj)
        {
            AudioManager.Instance.playAudio(AudioManager.Instance.CLK1, false);
            // Decision state is read again at click time rather than remembered from when the
            // buttons were built.
            bool isHasDecision = eventManager.isHasDecision();
            if (isHasDecision)
            {
                // The button's position in lists equals its position in the name list, which is
                // taken to match the same index in the id list.
                int index = lists.IndexOf(obj);
                List<string> decisionIdList = eventManager.getDecisionIdList();
                uiCanvas.turnToNextEvent(decisionIdList[index]);
            }
            else
            {
                // "-1" is the id passed on when the current event offers no decisions.
                uiCanvas.turnToNextEvent("-1");
            }
        }

        void ClearList()
        {
            if (lists != null)
            {
                for (int i = 0; i < lists.Count; i++)
                {
                    // Destroy takes effect at the end of the frame, but the list is replaced right
                    // away, so old buttons are never indexed again.
                    Object.Destroy(lists[i].gameObject);
                }
            }
            lists = new List<Button>();
        }
    }
}
