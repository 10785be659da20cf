/*
 * Sits between the scene scripts and UIModel: reads pass through unchanged, while every write is
 * followed by updateConfig in the same call. Saving or covering a memo also builds a summary entry
 * from the memo's application date and person fields and stores it at the same slot id, and
 * deleting a memo resets that slot's summary, so a memo and its summary stay paired by id. Each
 * UIService creates its own UIModel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace AcientSoldier.MainGame {
    public class UIService
    {
        UIModel uiModel = null;
        Manager.ValueManager valueManager = null;

        public UIService() {
            uiModel = new UIModel ();
            valueManager = Manager.ValueManager.Instance;
        }

        /// <summary>
        /// 获取备忘录概要
        /// </summary>
        public List<Dictionary<string,string>> getMemoSummary() {
            // Passes the summary list on as is; MemoListContent rebuilds its cells from it.
            return uiModel.getMemoSummary();
        }

        /// <summary>
        /// 获取人际关系名中英文对照词典
        /// </summary>
        public Dictionary<string,string> getPersonValueNameDict() {
            return uiModel.getPersonValueNameDict();
        }

        /// <summary>
        /// 获取物品名语言id
        /// </summary>
        public String getObjectNameId(String objectId) {
            return uiModel.getObjectNameId(objectId);
        }
        /// <summary>
        /// 获取物品描述语言id
        /// </summary>
        public String getObjectDescrId(String objectId) {
            return uiModel.getObjectDescrId(objectId);
        }

        /// <summary>
        /// 获取设置界面音量滑块数值
        /// </summary>
        public float getBgmSlider() {
            // Returns the stored background volume as a float, used to place the slider when the
            // setting dialog opens.
            return uiModel.getBgmSlider();
        }

        /// <summary>
        /// 设置设置界面音量滑块数值
        /// </summary>
        public void setBgmSlider(float newValue) {
            // Called from SettingDialog on every slider change, so each step of a drag stores the
            // value and calls updateConfig.
            uiModel.setBgmSlider(newValue);
            uiModel.updateConfig();
        }
        /// <summary>
        /// 获取设置界面音量滑块数值
        /// </summary>
        public float getEffectSlider() {
            return uiModel.getEffectSlider();
        }

        /// <summary>
        /// 设置设置界面音量滑块数值
        /// </summary>
        public void setEffectSlider(float newValue) {
            uiModel.setEffectSlider(newValue);
            uiModel.updateConfig();
        }

        /// <summary>
        /// 保存备忘录
        /// </summary>
        /// <param name="id">备忘录位置</param>
        /// <param name="specificMemo">备忘录</param>
        public void preserveMemo(String id, Manager.Memo specificMemo) {
            // The full memo is saved before its summary. Both changes reach storage only through
            // the updateConfig call.
            uiModel.saveMemo(id, specificMemo);

            //为备忘录概要添加数据
            Manager.DateInGame newDate = new Manager.DateInGame(specificMemo.CurrentApplicationInfo.DAT.countryName,specificMemo.CurrentApplicationInfo.DAT.yearName,specificMemo.CurrentApplicationInfo.DAT.monthName,specificMemo.CurrentApplicationInfo.DAT.dayName);
            // The summary records the slot id, the application date and the ROL, PAM, POST and POS
            // values of CurrentPersonInfo. addMemoSummary then puts it at index id, replacing
            // whatever summary that slot held.
            Manager.MemoSummaryItem newItem = new Manager.MemoSummaryItem(newDate,id,specificMemo.CurrentPersonInfo.ROL,specificMemo.CurrentPersonInfo.PAM,specificMemo.CurrentPersonInfo.POST,specificMemo.CurrentPersonInfo.POS);
            this.uiModel.addMemoSummary(id,newItem);
            this.uiModel.updateConfig();
        }

        /// <summary>
        /// 读取备忘录
        /// </summary>
        /// <param name="id">备忘录位置</param>
        /// <returns>备忘录</returns>
        public Manager.Memo loadMemo(String id) {
            // Loading only reads, so no updateConfig follows it.
            return uiModel.loadMemo(id);
        }

        /// <summary>
        /// 覆盖备忘录
        /// </summary>
        /// <param name="id">备忘录位置</param>
        /// <param name="specificMemo">备忘录</param>
        public void coverMemo(String id, Manager.Memo specificMemo) {
            //为备忘录概要添加数据
            Manager.DateInGame newDate = new Manager.DateInGame(specificMemo.CurrentApplicationInfo.DAT.countryName,specificMemo.CurrentApplicationInfo.DAT.yearName,specificMemo.CurrentApplicationInfo.DAT.monthName,specificMemo.CurrentApplicationInfo.DAT.dayName);
            // The summary is built before anything is written; the memo is covered first, then its
            // summary at the same index, and updateConfig runs once for both.
            Manager.MemoSummaryItem newItem = new Manager.MemoSummaryItem(newDate,id,specificMemo.CurrentPersonInfo.ROL,specificMemo.CurrentPersonInfo.PAM,specificMemo.CurrentPersonInfo.POST,specificMemo.CurrentPersonInfo.POS);
            uiModel.coverMemo(id,specificMemo);
            this.uiModel.coverMemoSummary(id,newItem);
            this.uiModel.updateConfig();
        }

        /// <summary>
        /// 删除备忘录
        /// </summary>
        /// <param name="id">备忘录位置</param>
        public void deleteMemo(String id) {
            // Memo and summary are cleared for the same id, then one updateConfig call covers
            // both.
            uiModel.deleteMemo(id);
            this.uiModel.deleteMemoSummary(id);
            this.uiModel.updateConfig();
        }

        /// <summary>
        /// 获取物品效果id列表
        /// </summary>
        public List<string> getObjectEffectList(String objectId) {
            return uiModel.getObjectEffectList(objectId);
        }
        /// <summary>
        /// 获取物品物品价格区间列表
        /// </summary>
        public List<string> getObjectPrice(String objectId) {
            return uiModel.getObjectPrice(objectId);
        }
        /// <summary>
        /// 获取物品排斥物列表
        /// </summary>
        public List<string> getObjectExclude(String objectId) {
            return uiModel.getObjectExclude(objectId);
        }
        /// <summary>
        /// 获取物品是否可以装备
        /// </summary>
        public bool getObjectWearable(String objectId) {
            return uiModel.getObjectWearable(objectId);
        }
        /// <summary>
        /// 获取物品是否可以出售
        /// </summary>
        public bool getObjectSaleable(String objectId) {
            return uiModel.getObjectSaleable(objectId);
        }
        /// <summary>
        /// 获取物品类型
        /// </summary>
        public String getObjectType(String objectId) {
            return uiModel.getObjectType(objectId);
        }
    }
}
