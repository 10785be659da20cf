/*
 * Builds the save-slot list inside the memo dialog. Each time the object is enabled, it asks
 * UIService for memo summaries and creates one item per summary. A summary with id "-1" becomes an
 * empty slot with a preserve button; any other becomes a filled slot with load, delete and cover
 * buttons. The cover and preserve buttons are shown only when valueManager.curScene is 1. An
 * item's position in lists is the slot index passed to UIService, so the summary order decides
 * which slot each button acts on. Saving, covering and deleting rebuild the list, while loading
 * replaces the game values and loads the mainGame scene.
 */
using AcientSoldier.Manager;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = System.Random;


namespace AcientSoldier.MainGame
{
    public class MemoListContent : MonoBehaviour
    {
        public Image itemPrefab;
        public Image emptyItemPrefab;
        /// <summary>
        /// Slot items in the same order as the memo summaries. This list is replaced on every
        /// rebuild.
        /// </summary>
        List<Image> lists = null;
        UIService uiService = null;
        LanguageManager languageManager = null;
        ValueManager valueManager = null;
        EventManager eventManager = null;
        void Start()
        {
            uiService = new UIService();
            languageManager = LanguageManager.Instance;
            valueManager = ValueManager.Instance;
            eventManager = EventManager.Instance;
            initUI();
        }



        void initUI()
        {
            RectTransform memoContent = GameObject.Find("UICanvas").transform.Find("memoDialog/memoList").GetComponent<RectTransform>();
            GridLayoutGroup content = GameObject.Find("UICanvas").transform.Find("memoDialog/memoList/Viewport/Content").GetComponent<GridLayoutGroup>();

            // Cells are the list width minus 20 by half the list height minus 10, so two slots fit
            // per view. For example, a 600×800 list gives 580×390 cells.
            content.cellSize = new Vector2(memoContent.rect.width - 20, memoContent.rect.height / 2 - 10);
        }

        void showMemos()
        {
            ClearList();
            // Each summary carries an "id" key. Filled slots also use "date" and
            // "armyPostPosition".
            List<Dictionary<string, string>> memoSummaryList = uiService.getMemoSummary();
            for (int i = 0; i < memoSummaryList.Count; i++)
            {
                if (memoSummaryList[i]["id"] == "-1")
                {
                    AddEmptyItem();
                }
                else
                {
                    AddItem(memoSummaryList[i]);
                }
            }

        }

        /// <summary>
        /// OnEnable runs before Start on the first activation, so it creates the service and
        /// fetches the managers itself before building the list.
        /// </summary>
        void OnEnable()
        {
            uiService = new UIService();
            languageManager = LanguageManager.Instance;
            valueManager = ValueManager.Instance;
            showMemos();

        }

        /// <summary>
        /// Resizes around the pivot in the same way as setSize in EventButton: the size change is
        /// split between the two offsets by pivot.
        /// </summary>
        void changeSize(RectTransform trans, Vector2 newSize)
        {
            Vector2 oldSize = trans.rect.size;
            Vector2 deltaSize = newSize - oldSize;
            trans.offsetMin = trans.offsetMin - new Vector2(deltaSize.x * trans.pivot.x, deltaSize.y * trans.pivot.y);
            trans.offsetMax = trans.offsetMax + new Vector2(deltaSize.x * (1f - trans.pivot.x), deltaSize.y * (1f - trans.pivot.y));
        }

        private void AddItem(Dictionary<string, string> memoSummary)
        {
            Image item = Instantiate(itemPrefab, transform);
            Button loadButton = item.transform.Find("rightPart/loadButton").GetComponent<Button>();
            Button deleteButton = item.transform.Find("rightPart/deleteButton").GetComponent<Button>();
            Button coverButton = item.transform.Find("rightPart/coverButton").GetComponent<Button>();
            Text descriptionText = item.transform.Find("descriptionText").GetComponent<Text>();

            RectTransform memoContent = GameObject.Find("UICanvas").transform.Find("memoDialog/memoList").GetComponent<RectTransform>();
            RectTransform rightPartRT = item.transform.Find("rightPart").GetComponent<RectTransform>();
            RectTransform descriptionTextRT = item.transform.Find("descriptionText").GetComponent<RectTransform>();
            // The right part is half the list width and half the list height minus 20, so it fits
            // the grid cell.
            changeSize(rightPartRT, new Vector2(memoContent.rect.width / 2, memoContent.rect.height / 2 - 20));
            // The description text is half the list width and half the list height minus 40 tall.
            changeSize(descriptionTextRT, new Vector2(memoContent.rect.width / 2, memoContent.rect.height / 2 - 40));

            // The cover button is shown only when curScene equals 1 and hidden otherwise.
            bool isNight = valueManager.curScene == 1;
            // Two lines: the save's date, then its army post position.
            descriptionText.text = memoSummary["date"] + "\n" + memoSummary["armyPostPosition"];
            coverButton.GetComponentInChildren<Text>().text = languageManager.getAString("000003");
            loadButton.GetComponentInChildren<Text>().text = languageManager.getAString("000001");
            deleteButton.GetComponentInChildren<Text>().text = languageManager.getAString("000002");
            // The handlers capture the item, so each click looks up the slot's current index in
            // lists.
            coverButton.onClick.AddListener(() => { onClickCoverFunc(item); });
            loadButton.onClick.AddListener(() => { onClickLoadFunc(item); });
            deleteButton.onClick.AddListener(() => { onClickDeleteFunc(item); });
            if (isNight)
            {
                coverButton.gameObject.SetActive(true);
            }
            else
            {
                coverButton.gameObject.SetActive(false);
            }


            lists.Add(item);
        }



        private void AddEmptyItem()
        {
            Image item = Instantiate(emptyItemPrefab, transform);
            Button preserveButton = item.transform.Find("preserveButton").GetComponent<Button>();
            Text descriptionText = item.transform.Find("descriptionText").GetComponent<Text>();

            RectTransform memoContent = GameObject.Find("UICanvas").transform.Find("memoDialog/memoList").GetComponent<RectTransform>();

            RectTransform preserveButtonRT = item.transform.Find("preserveButton").GetComponent<RectTransform>();
            RectTransform descriptionTextRT = item.transform.Find("descriptionText").GetComponent<RectTransform>();


            // The preserve button is a quarter of the list width and half the list height minus 80
            // tall.
            changeSize(preserveButtonRT, new Vector2(memoContent.rect.width / 4, memoContent.rect.height / 2 - 80));
            changeSize(descriptionTextRT, new Vector2(memoContent.rect.width / 2, memoContent.rect.height / 2 - 50));

            // The same curScene check as in AddItem decides whether saving into an empty slot is
            // offered.
            bool isNight = valueManager.curScene == 1;
            descriptionText.text = languageManager.getAString("000005");
            preserveButton.GetComponentInChildren<Text>().text = languageManager.getAString("000004");
            preserveButton.onClick.AddListener(() => { onClickPreserveFunc(item); });
            if (isNight)
            {
                preserveButton.gameObject.SetActive(true);
            }
            else
            {
                preserveButton.gameObject.SetActive(false);
            }

            lists.Add(item);
        }

        void onClickPreserveFunc(Image obj)
        {
            // The slot index is the item's position in lists, passed to the service as a string.
            int index = lists.IndexOf(obj);
            // preserveEvent runs before the current memo is handed to the service.
            eventManager.preserveEvent();
            uiService.preserveMemo(index.ToString(), valueManager.curMemo);
            // Rebuilding destroys the clicked item and recreates every slot from fresh summaries.
            showMemos();
        }

        void onClickCoverFunc(Image obj)
        {
            int index = lists.IndexOf(obj);
            eventManager.preserveEvent();
            uiService.coverMemo(index.ToString(), valueManager.curMemo);
            showMemos();
        }

        void onClickLoadFunc(Image obj)
        {
            int index = lists.IndexOf(obj);
            // The loaded memo replaces the game values, then events are re-initialised and flags
            // set before the scene load starts.
            valueManager.loadGameSetGameValue(uiService.loadMemo(index.ToString()));
            eventManager.initEvent();
            valueManager.isNewGame = false;
            valueManager.curScene = 1;
            // The load is asynchronous, so this scene keeps running until the new one replaces it.
            SceneManager.LoadSceneAsync("mainGame");
        }

        void onClickDeleteFunc(Image obj)
        {
            int index = lists.IndexOf(obj);
            uiService.deleteMemo(index.ToString());
            showMemos();
        }

        void ClearList()
        {
            if (lists != null)
            {
                for (int i = 0; i < lists.Count; i++)
                {
                    Object.Destroy(lists[i].gameObject);
                }
            }
            lists = new List<Image>();
        }

        /// <summary>
        /// Removes one item without a rebuild, which shifts the list index, and so the slot number,
        /// of every later item down by one.
        /// </summary>
        void removeItemFunc(Image obj)
        {
            int index = lists.IndexOf(obj);
            lists.Remove(obj);
            Destroy(obj.gameObject);
            Debug.Log(lists.Count);
        }
    }
}
