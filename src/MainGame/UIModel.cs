/*
 * Gives the UI layer one object for reading and editing game configuration and memo data, built on
 * the PersistenceManager and LanguageManager singletons taken once in the constructor. Most
 * methods pass straight through to PersistenceManager. The memo summary edits and the two volume
 * setters change the in-memory configInfo tree themselves, and none of them calls updateConfig;
 * UIService makes that call after each change. A summary edit removes and inserts at the same
 * index, so the summary list keeps its length.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using LitJson;

namespace AcientSoldier.MainGame {
    public class UIModel
    {
        Manager.PersistenceManager persistenceManager = null;
        Manager.LanguageManager languageManager = null;

        public UIModel() {
            persistenceManager = Manager.PersistenceManager.Instance;
            languageManager = Manager.LanguageManager.Instance;
        }

        /// <summary>
        /// 获取备忘录概要
        /// </summary>
        public List<Dictionary<string,string>> getMemoSummary() {
            // Each dictionary is one slot; MemoListContent reads its "id", "date" and
            // "armyPostPosition" keys, and an "id" of "-1" marks an empty slot there.
            return persistenceManager.getMemoSummary();
        }

        /// <summary>
        /// 获取人际关系名中英文对照词典
        /// </summary>
        public Dictionary<string,string> getPersonValueNameDict() {
            Dictionary<string,string> tempDict = new Dictionary<string,string>();
            // personValueList holds two parallel arrays: the i-th entry of "key" is paired with
            // the i-th entry of "name", which is a language id. Example: key[0] "a" with name[0]
            // "n0" gives dict["a"] = getAString("n0"). The loop length comes from "key", so "name"
            // needs at least as many entries, and a repeated key makes Dictionary.Add throw.
            int length = persistenceManager.configInfo["personValueList"]["key"].Count;
            for (int i = 0; i < length; i++)
            {
                tempDict.Add(persistenceManager.configInfo["personValueList"]["key"][i].ToString(),languageManager.getAString(persistenceManager.configInfo["personValueList"]["name"][i].ToString()));
            }
            return tempDict;
        }

        /// <summary>
        /// 获取物品名语言id
        /// </summary>
        public String getObjectNameId(String objectId) {
            return persistenceManager.getObjectNameId(objectId);
        }
        /// <summary>
        /// 获取物品描述语言id
        /// </summary>
        public String getObjectDescrId(String objectId) {
            return persistenceManager.getObjectDescrId(objectId);
        }

        /// <summary>
        /// 添加备忘录概要
        /// </summary>
        /// <param name="id">备忘录id</param>
        /// <param name="newItem">备忘录概要</param>
        public void addMemoSummary(String id, Manager.MemoSummaryItem newItem) {
            // The JsonData list is serialized and read back as a typed list so it can be edited by
            // index, then turned into a fresh JsonData tree and stored under the same key.
            // Example: with five slots and id "2", slot 2 is removed and newItem inserted at index
            // 2, leaving five slots. id must parse as an int within the list's range, or int.Parse
            // or the indexer throws.
            List<Manager.MemoSummaryItem> tempList = JsonMapper.ToObject<List<Manager.MemoSummaryItem>>(persistenceManager.configInfo["memoSummry"].ToJson());
            tempList.Remove(tempList[int.Parse(id)]);
            tempList.Insert(int.Parse(id),newItem);
            persistenceManager.configInfo["memoSummry"] = JsonMapper.ToObject(JsonMapper.ToJson(tempList));
        }

        /// <summary>
        /// 覆盖备忘录概要
        /// </summary>
        /// <param name="id">备忘录id</param>
        /// <param name="newItem">备忘录概要</param>
        public void coverMemoSummary(String id, Manager.MemoSummaryItem newItem) {
            // Same steps as addMemoSummary: the slot at index id is swapped for newItem.
            List<Manager.MemoSummaryItem> tempList = JsonMapper.ToObject<List<Manager.MemoSummaryItem>>(persistenceManager.configInfo["memoSummry"].ToJson());
            tempList.Remove(tempList[int.Parse(id)]);
            tempList.Insert(int.Parse(id),newItem);
            persistenceManager.configInfo["memoSummry"] = JsonMapper.ToObject(JsonMapper.ToJson(tempList));
        }

        /// <summary>
        /// 删除备忘录概要
        /// </summary>
        /// <param name="id">备忘录id</param>
        public void deleteMemoSummary(String id) {
            List<Manager.MemoSummaryItem> tempList = JsonMapper.ToObject<List<Manager.MemoSummaryItem>>(persistenceManager.configInfo["memoSummry"].ToJson());
            tempList.Remove(tempList[int.Parse(id)]);
            // A deleted slot is filled with a new default MemoSummaryItem instead of being
            // removed, so later slots keep their indexes and their memo ids.
            tempList.Insert(int.Parse(id),new Manager.MemoSummaryItem());
            persistenceManager.configInfo["memoSummry"] = JsonMapper.ToObject(JsonMapper.ToJson(tempList));
        }

        /// <summary>
        /// 读取备忘录
        /// </summary>
        /// <param name="id">备忘录id</param>
        /// <returns>备忘录</returns>
        public Manager.Memo loadMemo(String id) {
            return persistenceManager.loadMemo(id);
        }

        /// <summary>
        /// 保存备忘录
        /// </summary>
        /// <param name="id">备忘录id</param>
        /// <param name="specificMemo">备忘录</param>
        public void saveMemo(String id, Manager.Memo specificMemo) {
            persistenceManager.saveMemo(id, specificMemo); 
        }

        /// <summary>
        /// 覆盖备忘录
        /// </summary>
        /// <param name="id">备忘录id</param>
        /// <param name="specificMemo">备忘录</param>
        public void coverMemo(String id, Manager.Memo specificMemo) {
            persistenceManager.coverMemo(id, specificMemo); 
        }

        /// <summary>
        /// 删除备忘录
        /// </summary>
        /// <param name="id">备忘录id</param>
        public void deleteMemo(String id) {
            persistenceManager.deleteMemo(id);
        }

        /// <summary>
        /// 获取设置界面音量滑块数值
        /// </summary>
        public float getBgmSlider() {
            // The volume is stored as a string in the invariant culture, as the setter writes it.
            return float.Parse(persistenceManager.configInfo["bgmProportion"].ToString(), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 设置bgm音量
        /// </summary>
        public void setBgmSlider(float newValue) {
            // Changes only the data held in memory. UIService saves it with updateConfig.
            persistenceManager.configInfo["bgmProportion"] = newValue.ToString(CultureInfo.InvariantCulture);
            // Logs the string just stored, in its invariant form such as "0.5".
            Debug.Log(persistenceManager.configInfo["bgmProportion"].ToString());
        }
        /// <summary>
        /// 获取设置界面音量滑块数值
        /// </summary>
        public float getEffectSlider() {
            // Same invariant-culture round trip as the background volume: setEffectSlider(0.75f)
            // stores "0.75", and this parses it back to 0.75 even where the machine's culture uses
            // a comma as the decimal separator.
            return float.Parse(persistenceManager.configInfo["effectProportion"].ToString(), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 设置effect音量
        /// </summary>
        public void setEffectSlider(float newValue) {
            persistenceManager.configInfo["effectProportion"] = newValue.ToString(CultureInfo.InvariantCulture);
            Debug.Log(persistenceManager.configInfo["effectProportion"].ToString());
        }

        /// <summary>
        /// 设置设置
        /// </summary>
        public void updateConfig() {
            // Every in-memory edit above waits on this call; UIService makes it after each write.
            persistenceManager.updateConfig();
        }

        /// <summary>
        /// 获取物品效果id列表
        /// </summary>
        public List<string> getObjectEffectList(String objectId) {
            // This and the object lookups below pass the object id to PersistenceManager unchanged
            // and return its answer as is.
            return persistenceManager.getObjectEffectList(objectId);
        }
        /// <summary>
        /// 获取物品物品价格区间列表
        /// </summary>
        public List<string> getObjectPrice(String objectId) {
            return persistenceManager.getObjectPrice(objectId);
        }
        /// <summary>
        /// 获取物品排斥物列表
        /// </summary>
        public List<string> getObjectExclude(String objectId) {
            return persistenceManager.getObjectExclude(objectId);
        }
        /// <summary>
        /// 获取物品是否可以装备
        /// </summary>
        public bool getObjectWearable(String objectId) {
            return persistenceManager.getObjectWearable(objectId);
        }
        /// <summary>
        /// 获取物品是否可以出售
        /// </summary>
        public bool getObjectSaleable(String objectId) {
            return persistenceManager.getObjectSaleable(objectId);
        }
        /// <summary>
        /// 获取物品类型
        /// </summary>
        public String getObjectType(String objectId) {
            return persistenceManager.getObjectType(objectId);
        }
    }
}
