/*
 * Fills a scroll list's content object with rows for three dialogs: the person's values, the
 * carried objects with their action buttons, and the event record. Each initAndShow method sizes
 * the grid cells to the dialog width, destroys the previous rows through ClearList and
 * instantiates one prefab row per entry under this transform. Object rows come from the parallel
 * OBJ (ids) and OJS ("true"/"false" in-use flags) lists of the current memo in ValueManager.
 * objIdList mirrors them by index. Button handlers apply effect strings through StringToOperation,
 * change OBJ and OJS, show a tip and then rebuild the list.
 */
using AcientSoldier.GenralComponent;
using AcientSoldier.Manager;
using AcientSoldier.Utils;
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace AcientSoldier.MainGame
{
    public class ValueListContent : MonoBehaviour
    {
        public Image itemPrefab;
        public Image threeButtonItemPrefab;

        /// <summary>
        /// Rows created by the last fill, kept so that ClearList can destroy them before the next
        /// fill.
        /// </summary>
        private List<Image> lists = null;
        /// <summary>
        /// Object ids of the rows in display order. Index i here matches index i of OBJ and OJS,
        /// because all three are filled in the same loop order.
        /// </summary>
        private List<string> objIdList = null;
        private UIService uiService = null;
        private LanguageManager languageManager = null;
        private ValueManager valueManager = null;
        private StringToOperation stringToOperation = null;
        private GeneralPopModal generalPopModal = null;
        // Start is called before the first frame update
        void Start()
        {
            uiService = new UIService();
            languageManager = LanguageManager.Instance;
            valueManager = ValueManager.Instance;
            stringToOperation = new StringToOperation(valueManager);
        }
        /// <summary>
        /// Lets another script run the setup before Unity's own Start. If Unity calls Start later,
        /// that only replaces the fields with new instances.
        /// </summary>
        public void initScript()
        {
            Start();
        }

        public void initAndShowPersonValue()
        {
            RectTransform rt = GameObject.Find("UICanvas").transform.Find("personValueDialog").GetComponent<RectTransform>();
            GridLayoutGroup content = GameObject.Find("UICanvas").transform.Find("personValueDialog/valueList/Viewport/Content").GetComponent<GridLayoutGroup>();
            // Each person row is as wide as the dialog and 30 units high.
            content.cellSize = new Vector2(rt.rect.width, 30);

            ClearList();
            Dictionary<string, string> perValueName = uiService.getPersonValueNameDict();
            foreach (KeyValuePair<string, string> keyvalue in perValueName)
            {
                addPersonValueItem(keyvalue);
            }
        }
        public void initAndShowObjectValue()
        {
            RectTransform rt = GameObject.Find("UICanvas").transform.Find("objectValueDialog/valueList").GetComponent<RectTransform>();
            GridLayoutGroup content = GameObject.Find("UICanvas").transform.Find("objectValueDialog/valueList/Viewport/Content").GetComponent<GridLayoutGroup>();
            content.cellSize = new Vector2(rt.rect.width - 2, 100);
            // The popup shows the result of each item action through showTipsPopModal; the list is
            // rebuilt after the tip is shown, so the popup is left as it is here.
            generalPopModal = GameObject.Find("UICanvas").transform.Find("generalPopModal").GetComponent<GeneralPopModal>();
            generalPopModal.initScript();
            ClearList();
            // OBJ and OJS are read by the same index, so OJS needs at least as many entries as
            // OBJ.
            List<string> objIds = valueManager.curMemo.CurrentPersonInfo.OBJ;
            List<string> objStates = valueManager.curMemo.CurrentPersonInfo.OJS;
            for (int i = 0; i < objIds.Count; i++)
            {
                addObjectValueItem(objIds[i], objStates[i], i);
            }
        }
        public void initAndShowEventRecordValue()
        {
            RectTransform rt = GameObject.Find("UICanvas").transform.Find("eventRecordValueDialog").GetComponent<RectTransform>();
            GridLayoutGroup content = GameObject.Find("UICanvas").transform.Find("eventRecordValueDialog/valueList/Viewport/Content").GetComponent<GridLayoutGroup>();
            content.cellSize = new Vector2(rt.rect.width - 2, 50);

            ClearList();
            List<string> eventRecords = valueManager.curMemo.CurrentApplicationInfo.EVR;
            for (int i = 0; i < eventRecords.Count; i++)
            {
                addEventRecordItem(eventRecords[i]);
            }
        }
        private void addPersonValueItem(KeyValuePair<string, string> perValueName)
        {
            Image item = Instantiate(itemPrefab, transform);
            Text valueName = item.transform.Find("leftText").GetComponent<Text>();
            Text valueText = item.transform.Find("rightText").GetComponent<Text>();
            // These five keys hold string ids, so their values are localized before display. Other
            // keys, except MNY, are shown as raw values.
            if (perValueName.Key == "HRT" || perValueName.Key == "ROL" || perValueName.Key == "PAM" || perValueName.Key == "POST" || perValueName.Key == "POS")
            {
                valueName.text = perValueName.Value;
                valueText.text = languageManager.getAString(stringToOperation.getStringPropertyValue(perValueName.Key));
            }
            else if (perValueName.Key == "MNY")
            {
                valueName.text = perValueName.Value;
                // Money is shown as three amounts, each followed by its localized unit word. An
                // example layout is "5<gold>  3<silver>  0<copper>".
                valueText.text = stringToOperation.getStringPropertyValue("Gold") + languageManager.getAString("000038") +
                    "  " + stringToOperation.getStringPropertyValue("Silver") + languageManager.getAString("000039") +
                    "  " + stringToOperation.getStringPropertyValue("Copper") + languageManager.getAString("000040");
            }
            else
            {
                valueName.text = perValueName.Value;
                valueText.text = stringToOperation.getStringPropertyValue(perValueName.Key);
            }
            lists.Add(item);
        }
        private void addObjectValueItem(string objId, string objStatus, int index)
        {
            Image item = Instantiate(threeButtonItemPrefab, transform);
            Text valueText = item.transform.Find("descriptionText").GetComponent<Text>();
            Button mountButton = item.transform.Find("coverButton").GetComponent<Button>();
            Button dismountButton = item.transform.Find("loadButton").GetComponent<Button>();
            Button sellButton = item.transform.Find("deleteButton").GetComponent<Button>();



            // The row text is the localized name and description of the object, shown on two
            // lines.
            string objName = languageManager.getAString(uiService.getObjectNameId(objId));
            string objDesc = languageManager.getAString(uiService.getObjectDescrId(objId));
            valueText.text = objName + "\n" + objDesc;

            string objType = uiService.getObjectType(objId);
            if (objType == "medicine")
            {
                // For medicine, the mount button gets a different label, and clicking it uses up
                // the object in onClickMountFunc.
                mountButton.GetComponentInChildren<Text>().text = languageManager.getAString("000048");
            }
            else
            {
                mountButton.GetComponentInChildren<Text>().text = languageManager.getAString("000041");
            }
            dismountButton.GetComponentInChildren<Text>().text = languageManager.getAString("000042");
            sellButton.GetComponentInChildren<Text>().text = languageManager.getAString("000043");
            // The prefab's cover, load and delete buttons serve as mount, dismount and sell. Each
            // listener captures the row index, which stays valid only until OBJ or OJS shrink.
            // That is why each removal path rebuilds the list.
            mountButton.onClick.AddListener(delegate { onClickMountFunc(objId, index); });
            dismountButton.onClick.AddListener(delegate { onClickDismountFunc(objId, index); });
            sellButton.onClick.AddListener(delegate { onClickSellFunc(objId, index); });
            //按钮根据赋用状态进行显示
            if (bool.Parse(objStatus))//是否赋用
            {
                // When the object is in use (OJS "true"), only a wearable object shows dismount,
                // and sell is always hidden. When it is not in use, mount shows only for wearable
                // objects, so a medicine row offers its use button only if it is wearable.
                if (uiService.getObjectWearable(objId))//是否可装备
                {
                    mountButton.gameObject.SetActive(false);
                    dismountButton.gameObject.SetActive(true);
                }
                else
                {
                    mountButton.gameObject.SetActive(false);
                    dismountButton.gameObject.SetActive(false);
                }
                sellButton.gameObject.SetActive(false);
            }
            else
            {
                //objStatus="false"
                if (uiService.getObjectWearable(objId))//是否可装备
                {
                    mountButton.gameObject.SetActive(true);
                    dismountButton.gameObject.SetActive(false);
                }
                else
                {
                    mountButton.gameObject.SetActive(false);
                    dismountButton.gameObject.SetActive(false);
                }
                // Selling is offered only for objects that are not in use and are marked saleable.
                if (uiService.getObjectSaleable(objId))//是否可出售
                {
                    sellButton.gameObject.SetActive(true);
                }
                else
                {
                    sellButton.gameObject.SetActive(false);
                }
            }
            lists.Add(item);
            objIdList.Add(objId);
        }
        private void onClickMountFunc(string objId, int index)
        {
            string objType = uiService.getObjectType(objId);
            //处理装备的效果
            if (objType == "equipment")
            {
                List<string> excludes = uiService.getObjectExclude(objId);
                //对互斥物品的影响进行处理
                for (int i = 0; i < objIdList.Count; i++)
                {
                    // Dismounts every row that is in use and is either excluded by the new object
                    // or another copy of the same id. The clicked row itself is left out. For
                    // example, with rows [sword, sword, shield], OJS [true, false, false] and a
                    // click on row 1, row 0 is dismounted first.
                    if ((excludes.Contains(objIdList[i]) && valueManager.curMemo.CurrentPersonInfo.OJS[i] == "true") || (objIdList[i] == objId && valueManager.curMemo.CurrentPersonInfo.OJS[i] == "true"&&!(i==index)))
                    {
                        Debug.Log("onClickMountFunc" + objIdList[i]);
                        // Dismounting first removes the old object's effects before the new
                        // object's effects are added, so the bonuses of two items do not stack.
                        dismountObject(objIdList[i], i);
                    }
                }
                //装备自身的效果
                List<string> effectString = uiService.getObjectEffectList(objId);
                stringToOperation.executeEffectStringList(effectString);
                // Only the flag changes here. The rows are redrawn by the initAndShowObjectValue
                // call at the end.
                valueManager.curMemo.CurrentPersonInfo.OJS[index] = "true";
                generalPopModal.showTipsPopModal(languageManager.getAString("000044"));
            }
            else if (objType == "medicine")
            {
                List<string> effectString = uiService.getObjectEffectList(objId);
                stringToOperation.executeEffectStringList(effectString);
                // The medicine is removed from both parallel lists and from objIdList at the same
                // index, so all three stay aligned.
                valueManager.curMemo.CurrentPersonInfo.OBJ.RemoveAt(index);
                valueManager.curMemo.CurrentPersonInfo.OJS.RemoveAt(index);
                objIdList.RemoveAt(index);
                generalPopModal.showTipsPopModal(languageManager.getAString("000047"));
                initAndShowObjectValue();
            }

            // Rebuilding rebinds every listener to the current indexes and button visibility. An
            // object type that is neither equipment nor medicine only triggers this redraw.
            initAndShowObjectValue();
        }
        //卸下物品对角色属性的效果
        private void dismountObject(string objId, int index)
        {
            // Undoes the object's effects by running its effect strings with the sign flipped.
            List<string> effectString = uiService.getObjectEffectList(objId);
            for (int i = 0; i < effectString.Count; i++)
            {
                // If a string contains '+', every '+' in it becomes '-'. Otherwise every '-'
                // becomes '+', so "STR+5" runs as "STR-5". A string with neither sign runs
                // unchanged. The list is not rebuilt here, and the callers do that.
                if (effectString[i].Contains("+"))
                {
                    effectString[i] = effectString[i].Replace('+', '-');
                }
                else if (effectString[i].Contains("-"))
                {
                    effectString[i] = effectString[i].Replace('-', '+');
                }
            }
            stringToOperation.executeEffectStringList(effectString);
            // Marks the object as not in use at its row index in OJS.
            valueManager.curMemo.CurrentPersonInfo.OJS[index] = "false";
        }

        private void onClickDismountFunc(string objId, int index)
        {
            dismountObject(objId, index);
            generalPopModal.showTipsPopModal(languageManager.getAString("000045"));
            initAndShowObjectValue();
        }

        private void onClickSellFunc(string objId, int index)
        {
            // The price comes back as effect strings, run like any other effect, so the sale's
            // gain is applied through StringToOperation.
            List<string> effectString = uiService.getObjectPrice(objId);
            stringToOperation.executeEffectStringList(effectString);
            // Removing at the index shifts the later items down by one. The rebuild below gives
            // the remaining rows listeners with their new indexes.
            valueManager.curMemo.CurrentPersonInfo.OBJ.RemoveAt(index);
            valueManager.curMemo.CurrentPersonInfo.OJS.RemoveAt(index);
            objIdList.RemoveAt(index);
            generalPopModal.showTipsPopModal(languageManager.getAString("000046"));
            initAndShowObjectValue();
        }

        private void addEventRecordItem(string eventRecord)
        {
            Image item = Instantiate(itemPrefab, transform);
            // Event rows expect a child named valueText on itemPrefab, while person rows expect
            // leftText and rightText. The prefab assigned to this instance must match the dialog
            // it fills.
            Text valueText = item.transform.Find("valueText").GetComponent<Text>();
            valueText.text = eventRecord;
            lists.Add(item);
        }
        private void ClearList()
        {
            if (lists != null)
            {
                for (int i = 0; i < lists.Count; i++)
                {
                    // Unity's Destroy takes the old rows away at the end of the frame, so they are
                    // gone by the time the new rows are shown.
                    Destroy(lists[i].gameObject);
                }

            }
            // Both lists start empty here, so that objIdList indexes begin at 0 again, in line
            // with OBJ and OJS.
            lists = new List<Image>();
            objIdList = new List<string>();

        }
    }
}
