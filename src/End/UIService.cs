/*
 * Sits between the screens and UIModel, and keeps each memo file and its summary slot in the
 * config in step. Volume setters and the memo save, cover and delete calls persist the config at
 * once with updateConfig. The memo operations build a MemoSummaryItem from the memo's in-game date
 * and person fields (ROL, PAM, POST, POS) and write it into the slot with the same id.
 */
using AcientSoldier.Manager;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace AcientSoldier.End
{
    public class UIService
    {
        private UIModel uiModel = null;
        ValueManager valueManager = null;
        public UIService() {
            uiModel = new UIModel();
            valueManager = ValueManager.Instance;
        }
        ///<summary>
        ///scene加载的时候获取为列表赋默认值
        ///</summary>
        public List<Dictionary<String, String>> getMemoSummary() { 
            return uiModel.getMemoSummary();
        }

        /// <summary>
        /// 滑动条的比例
        /// </summary>
        /// <returns></returns>
        public float getBgmSlider() {
            return uiModel.getBgmSlider();
        }
        public void setBgmSlider(float newValue) {
            uiModel.setBgmSlider(newValue);
            // Writes the config straight away, so a slider change survives even if the game closes
            // without another save.
            uiModel.updateConfig();
        }
        public float getEffectSlider()
        {
            return uiModel.getEffectSlider();
        }
        public void setEffectSlider(float newValue)
        {
            uiModel.setEffectSlider(newValue);
            uiModel.updateConfig();
        }
        ///<summary>
        ///预存档，传入第几个memo 和 该memo对象
        ///</summary>
        public void preserveMemo(String id, Memo specificMemo) {
            // The memo itself is saved first. Its summary is then built from the same memo object
            // so that the slot's list entry describes what was just saved.
            uiModel.saveMemo(id, specificMemo);
            DateInGame specificDate = new DateInGame(specificMemo.CurrentApplicationInfo.DAT.countryName,
                specificMemo.CurrentApplicationInfo.DAT.yearName, 
                specificMemo.CurrentApplicationInfo.DAT.monthName, 
                specificMemo.CurrentApplicationInfo.DAT.dayName);
            MemoSummaryItem newSummaryItem = new MemoSummaryItem(specificDate,
                id,
                specificMemo.CurrentPersonInfo.ROL,
                specificMemo.CurrentPersonInfo.PAM,
                specificMemo.CurrentPersonInfo.POST,
                specificMemo.CurrentPersonInfo.POS);
            // Replaces the summary entry at the slot index. The slot must already exist in the
            // stored summary array, or the replace throws.
            uiModel.addMemoSummary(id, newSummaryItem);
            // Without this call, the new summary would exist only in memory and the save list
            // would show the old entry after a restart.
            uiModel.updateConfig();
        }
        public Memo loadMemo(String id)
        {
            return uiModel.loadMemo(id);
        }
        public void coverMemo(string id, Memo specificMemo)
        {
            DateInGame specificDate = new DateInGame(specificMemo.CurrentApplicationInfo.DAT.countryName,
    specificMemo.CurrentApplicationInfo.DAT.yearName,
    specificMemo.CurrentApplicationInfo.DAT.monthName,
    specificMemo.CurrentApplicationInfo.DAT.dayName);
            MemoSummaryItem newSummaryItem = new MemoSummaryItem(specificDate,
                id,
                specificMemo.CurrentPersonInfo.ROL,
                specificMemo.CurrentPersonInfo.PAM,
                specificMemo.CurrentPersonInfo.POST,
                specificMemo.CurrentPersonInfo.POS);
            // The summary is built before the memo is covered, but it only reads fields of
            // specificMemo, so the order does not change what gets stored.
            uiModel.coverMemo(id, specificMemo);
            uiModel.coverMemoSummary(id, newSummaryItem);
            uiModel.updateConfig();
        }
        public void deleteMemo(string id)
        {
            //存档删除需要两步1是实际删除memo文本 2 是memo summary 中要对应记录重置
            uiModel.deleteMemo(id);
            // Deleting the memo file alone would leave a stale entry in the save list. Resetting
            // the slot to a blank summary keeps the list in step.
            uiModel.deleteMemoSummary(id);
            uiModel.updateConfig();
        }
    }
}
