/*
 * Fills the memo dialog's scroll list with one cell per memo summary slot and handles each cell's
 * buttons. Each time the object is enabled, showMemos destroys the old cells and builds new ones
 * in summary order: a slot whose id is "-1" gets the empty prefab with a save button, and any
 * other slot gets load, delete and cover buttons. A cell's slot id is its index in lists, which
 * matches the summary index because cells are added in that order. Save, cover and delete write
 * through UIService and rebuild the list; load sets the game values and switches to the mainGame
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

namespace AcientSoldier.Welcom {
    /// <summary>
    /// 备忘录列表内容脚本
    /// </summary>
    public class MemoListContent : MonoBehaviour
    {
        public Image itemPrefab;//已有备忘录预制体
        public Image emptyItemPrefab;//空备忘录格子预制体
        List<Image> lists = null;//备忘录列表

        UIService uiService = null;
        Manager.LanguageManager languageManager = null;
        Manager.ValueManager valueManager = null;
        Manager.EventManager eventManager = null;

        // Start is called before the first frame update
        void Start()
        {
            uiService = new UIService();

            languageManager = Manager.LanguageManager.Instance;
            valueManager = Manager.ValueManager.Instance;
            eventManager = Manager.EventManager.Instance;

            initUI();
        }

        private void initUI() {
            RectTransform memoListRect = GameObject.Find("UICanvas").transform.Find("memoDialog/memoList").GetComponent<RectTransform>();
		    GridLayoutGroup innerGridLayout = GameObject.Find("UICanvas").transform.Find("memoDialog/memoList/Viewport/Content").GetComponent<GridLayoutGroup>();
            // Two rows fit the list's visible height. Example: a 600×400 list gives cells of
            // 580×190.
            innerGridLayout.cellSize = new Vector2(memoListRect.rect.width-20f,memoListRect.rect.height/2-10f);
        }

        private void showMemos() {
            ClearList();
            List<Dictionary<string,string>> memoSummaries = uiService.getMemoSummary();
            Debug.Log("showMemos1    "+memoSummaries.Count);
            for (int i = 0; i < memoSummaries.Count; i++)
            {
                Debug.Log("showMemos2    "+memoSummaries[i]["id"]);
                if(memoSummaries[i]["id"] == "-1") {
                    AddEmptyItem();
                }
                else {
                    AddItem(memoSummaries[i]);
                }
            }
        }

        /// <summary>
        /// Unity runs OnEnable before Start, so the first showMemos happens here, which is why the
        /// services are fetched here as well. eventManager is set only in Start, which still runs
        /// before the first frame and so before any button click.
        /// </summary>
        void OnEnable() {
            uiService = new UIService();
            languageManager = Manager.LanguageManager.Instance;
            valueManager = Manager.ValueManager.Instance;
            showMemos();
        }

        /// <summary>
        /// Same pivot-keeping resize as GeneralPopModal.changeSize: the size change is split
        /// between the edges by the pivot.
        /// </summary>
        private void changeSize(RectTransform trans, Vector2 newSize) {
            Vector2 oldSize = trans.rect.size;
            Vector2 deltaSize = newSize - oldSize;
            trans.offsetMin = trans.offsetMin - new Vector2(deltaSize.x * trans.pivot.x, deltaSize.y * trans.pivot.y);
            trans.offsetMax = trans.offsetMax + new Vector2(deltaSize.x * (1f - trans.pivot.x), deltaSize.y * (1f - trans.pivot.y));
        }

        /// <summary>
        /// 增加列表元件
        /// </summary>
        /// <param name="memoSummary">备忘录概要</param>
        private void AddItem(Dictionary<string,string> memoSummary) {
            Image item = Instantiate(itemPrefab, base.transform);
            Button LoadButton = item.transform.Find("rightPart/loadButton").GetComponent<Button>();
            Button DeleteButton = item.transform.Find("rightPart/deleteButton").GetComponent<Button>();
            Button CoverButton = item.transform.Find("rightPart/coverButton").GetComponent<Button>();
            Text descText = item.transform.Find("descriptionText").GetComponent<Text>();

            RectTransform memoListRect = GameObject.Find("UICanvas").transform.Find("memoDialog/memoList").GetComponent<RectTransform>();
            RectTransform itemRightRectTran = item.transform.Find("rightPart").GetComponent<RectTransform>();
            RectTransform descTextRectTran = item.transform.Find("descriptionText").GetComponent<RectTransform>();
            // The right part and the description each take half the list width, and half the list
            // height less 20, so they fit the grid cell.
            changeSize(itemRightRectTran,new Vector2(memoListRect.rect.width/2,memoListRect.rect.height/2-20f));
            changeSize(descTextRectTran,new Vector2(memoListRect.rect.width/2,memoListRect.rect.height/2-20f));
            
            // Cover is shown only when valueManager.curScene is 1, the value onClickLoadFunc sets
            // before loading mainGame; otherwise a filled slot can only be loaded or deleted.
            bool isNight = valueManager.curScene==1;
            descText.text = memoSummary["date"]+"\n"+memoSummary["armyPostPosition"];
            CoverButton.GetComponentInChildren<Text>().text = languageManager.getAString("000003");
            LoadButton.GetComponentInChildren<Text>().text = languageManager.getAString("000001");
            DeleteButton.GetComponentInChildren<Text>().text = languageManager.getAString("000002");

            // Each listener captures its own cell, and the slot id is looked up from that cell at
            // click time, so it matches the list as it stands then.
            CoverButton.onClick.AddListener(()=>{onClickCoverFunc(item);});
            LoadButton.onClick.AddListener(()=>{onClickLoadFunc(item);});
            DeleteButton.onClick.AddListener(()=>{onClickDeleteFunc(item);});            

            if(isNight) {CoverButton.gameObject.SetActive(true);}
            else {CoverButton.gameObject.SetActive(false);}

            lists.Add(item);
        }

        /// <summary>
        /// 增加空备忘录
        /// </summary>
        private void AddEmptyItem() {
            Image item = Instantiate(emptyItemPrefab, base.transform);
            Button SaveButton = item.transform.Find("preserveButton").GetComponent<Button>();
            Text descText = item.transform.Find("descriptionText").GetComponent<Text>();

            bool isNight = valueManager.curScene==1;

            descText.text = languageManager.getAString("000005");
            SaveButton.GetComponentInChildren<Text>().text = languageManager.getAString("000004");

            SaveButton.onClick.AddListener(()=>{onClickPreserveFunc(item);});

            // The save button follows the same curScene check, so in other scenes an empty slot
            // shows only its text.
            if(isNight) {SaveButton.gameObject.SetActive(true);}
            else {SaveButton.gameObject.SetActive(false);}

            lists.Add(item);
        }

        /// <summary>
        /// 保存备忘录处理函数
        /// </summary>
        private void onClickPreserveFunc(Image obj) {
            int id = lists.IndexOf(obj);
            // preserveEvent runs before the current memo is written to slot id, and the list is
            // then rebuilt so the filled slot shows its summary.
            eventManager.preserveEvent();
            uiService.preserveMemo(id.ToString(),valueManager.curMemo);
            showMemos();
        }

        /// <summary>
        /// 覆盖备忘录处理函数
        /// </summary>
        private void onClickCoverFunc(Image obj) {
            int id = lists.IndexOf(obj);
            eventManager.preserveEvent();
            uiService.coverMemo(id.ToString(),valueManager.curMemo);
            showMemos();
        }

        /// <summary>
        /// 读取备忘录处理函数
        /// </summary>
        private void onClickLoadFunc(Image obj) {
            int id = lists.IndexOf(obj);
            // The memo is read and pushed into ValueManager, events are initialised and the flags
            // set before the scene load starts, so mainGame begins with the loaded values.
            valueManager.loadGameSetGameValue(uiService.loadMemo(id.ToString()));
            eventManager.initEvent();
            valueManager.isNewGame = false;
            valueManager.curScene = 1;
            UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("mainGame");
        }

        /// <summary>
        /// 删除备忘录处理函数
        /// </summary>
        private void onClickDeleteFunc(Image obj) {
            int id = lists.IndexOf(obj);
            // The memo and its summary are cleared through UIService, then the cells are rebuilt
            // from the updated summaries.
            uiService.deleteMemo(id.ToString());
            showMemos();
        }

        /// <summary>
        /// 清空列表
        /// </summary>
        private void ClearList() {
            if (lists != null) {
                for (int i = 0; i < lists.Count; i++)
                {
                    // Unity defers Destroy to the end of the frame, so the old cells still exist
                    // while new ones are added; the fresh list below holds only the new ones.
                    Destroy(lists[i].gameObject);
                }
            }
            lists = new List<Image>();
        }

        private void removeItemFunc(Image obj) {
            // Removing a cell shifts every later cell down one place in lists, so their slot ids
            // drop by one until the next rebuild.
            lists.Remove(obj);
            Destroy(obj.gameObject);
        }
    }
}
