/*
 * Reads and edits the save-slot summaries, memo files and audio volume ratios held by the
 * PersistenceManager singleton, localizing text through LanguageManager. The summaries sit in
 * configInfo["memoSummry"], a JSON array with one entry per slot, and the slot number passed as a
 * string id is its index. Every setter and summary edit changes only the in-memory configInfo. A
 * caller must call updateConfig afterwards to have PersistenceManager write it out.
 */
using AcientSoldier.Manager;
using LitJson;
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace AcientSoldier.End
{
    /// <summary>
    /// UI数据的中心
    /// </summary>
    public class UIModel
    {
        PersistenceManager persistenceManager = null;
        LanguageManager languageManager = null;
        public UIModel() {
            persistenceManager = PersistenceManager.Instance;
            languageManager = LanguageManager.Instance;
        }

        ///<summary>
        ///获得摘要状态，用于渲染界面
        ///</summary>
        public List<Dictionary<string, string>> getMemoSummary()
        {
            List<Dictionary<string, string>> summaryData = new List<Dictionary<string, string>>();
            // Starts with ten placeholder rows whose id is "-1", so a slot with no stored summary
            // still renders, as an empty entry.
            for (int i = 0; i < 10; i++) {
                Dictionary<string, string> itemData = new Dictionary<string, string>();
                itemData.Add("id", "-1");
                summaryData.Add(itemData);
            }
            // Stored entries overwrite the placeholders by position: with 3 stored entries, rows 0
            // to 2 get real data and rows 3 to 9 keep id "-1".
            int count = persistenceManager.configInfo["memoSummry"].Count;
            for (int i = 0; i < count; i++) {
                Dictionary<string, string> itemData = new Dictionary<string, string>();
                itemData.Add("id", persistenceManager.configInfo["memoSummry"][i]["id"].ToString());
                // The stored date keeps the country as a string id and the year, month and day as
                // numeric indexes into the yearName, monthName and dayName tables of the config.
                // For example, a stored monthName of "3" picks configInfo["monthName"][3], and
                // that string id is then localized. The four localized parts are joined with no
                // separator.
                itemData.Add("date", languageManager.getAString(persistenceManager.configInfo["memoSummry"][i]["date"]["countryName"].ToString()) +
                    languageManager.getAString(persistenceManager.configInfo["yearName"][int.Parse(persistenceManager.configInfo["memoSummry"][i]["date"]["yearName"].ToString())].ToString()) +
                    languageManager.getAString(persistenceManager.configInfo["monthName"][int.Parse(persistenceManager.configInfo["memoSummry"][i]["date"]["monthName"].ToString())].ToString()) +
                    languageManager.getAString(persistenceManager.configInfo["dayName"][int.Parse(persistenceManager.configInfo["memoSummry"][i]["date"]["dayName"].ToString())].ToString()));
                itemData.Add("rol", languageManager.getAString(persistenceManager.configInfo["memoSummry"][i]["rol"].ToString()));
                // Army, post and position are each localized and concatenated with no separator
                // into one display field.
                itemData.Add("armyPostPosition", languageManager.getAString(persistenceManager.configInfo["memoSummry"][i]["army"].ToString()) + 
                    languageManager.getAString(persistenceManager.configInfo["memoSummry"][i]["post"].ToString()) +
                    languageManager.getAString(persistenceManager.configInfo["memoSummry"][i]["position"].ToString()));
                summaryData[i] = itemData;
            }
            return summaryData;
        }
        ///<summary>
        ///cfg中添加摘要信息
        ///</summary>
        public void addMemoSummary(String id, MemoSummaryItem newItem)
        {
            // Round-trips the JSON array through LitJson into a typed list so an element can be
            // replaced. int.Parse throws on an id that is not a number, and the indexer throws if
            // the slot is beyond the stored list.
            List<MemoSummaryItem> memoSummaryList = JsonMapper.ToObject<List<MemoSummaryItem>>(persistenceManager.configInfo["memoSummry"].ToJson());
            // Removing the item read from the slot and inserting the new one at the same index
            // keeps the list length and the positions of all other slots unchanged.
            memoSummaryList.Remove(memoSummaryList[int.Parse(id)]);
            memoSummaryList.Insert(int.Parse(id), newItem);
            // Serializes the typed list back to JSON and parses it again, so configInfo holds a
            // fresh JsonData array in place of the old one.
            persistenceManager.configInfo["memoSummry"] = JsonMapper.ToObject(JsonMapper.ToJson(memoSummaryList));
        }
        ///<summary>
        ///覆盖某条cfg摘要记录
        ///</summary>
        public void coverMemoSummary(String id, MemoSummaryItem newItem)
        {
            List<MemoSummaryItem> memoSummaryList = JsonMapper.ToObject<List<MemoSummaryItem>>(persistenceManager.configInfo["memoSummry"].ToJson());
            memoSummaryList.Remove(memoSummaryList[int.Parse(id)]);
            memoSummaryList.Insert(int.Parse(id), newItem);
            persistenceManager.configInfo["memoSummry"] = JsonMapper.ToObject(JsonMapper.ToJson(memoSummaryList));
        }
        ///<summary>
        ///删除一条cfg摘要记录
        ///</summary>
        public void deleteMemoSummary(String id)
        {
            List<MemoSummaryItem> memoSummaryList = JsonMapper.ToObject<List<MemoSummaryItem>>(persistenceManager.configInfo["memoSummry"].ToJson());
            memoSummaryList.Remove(memoSummaryList[int.Parse(id)]);
            // A blank MemoSummaryItem is put in the slot instead of just removing it, so later
            // slots keep their indexes and ids.
            memoSummaryList.Insert(int.Parse(id), new MemoSummaryItem());
            persistenceManager.configInfo["memoSummry"] = JsonMapper.ToObject(JsonMapper.ToJson(memoSummaryList));
            Debug.Log(persistenceManager.configInfo["memoSummry"].ToJson());
        }

        ///<summary>
        ///读取一条存档的信息
        ///</summary>
        public Memo loadMemo(String id)
        {
            return persistenceManager.loadMemo(id);
        }
        ///<summary>
        ///保存一条存档的信息
        ///</summary>
        public void saveMemo(String id, Memo specificMemo)
        {
            persistenceManager.saveMemo(id, specificMemo);
        }
        public void coverMemo(String id, Memo specificMemo)
        {
            persistenceManager.coverMemo(id, specificMemo);
        }
        public void deleteMemo(String id)
        {
            //存档删除需要两步1是实际删除memo文本 2 是memo summry 中要对应记录重置
            persistenceManager.deleteMemo(id);
        }

        /// <summary>
        /// 以下 获取和设置滑动条的比例
        /// </summary>
        /// <returns></returns>
        public float getBgmSlider()
        {
            // The ratio is stored as a string written with the invariant culture, so "0.5" parses
            // the same way on devices whose locale uses a comma as the decimal mark.
            return float.Parse(persistenceManager.configInfo["bgmProportion"].ToString(), CultureInfo.InvariantCulture);
        }
        public void setBgmSlider(float newValue)
        {
            // Writes with the invariant culture to match the parse in getBgmSlider.
            persistenceManager.configInfo["bgmProportion"] = newValue.ToString(CultureInfo.InvariantCulture);
        }
        public float getEffectSlider()
        {
            return float.Parse(persistenceManager.configInfo["effectProportion"].ToString(), CultureInfo.InvariantCulture);
        }
        public void setEffectSlider(float newValue)
        {
            persistenceManager.configInfo["effectProportion"] = newValue.ToString(CultureInfo.InvariantCulture);
        }
        public void updateConfig()
        {
            persistenceManager.updateConfig();
        }
    }
}
