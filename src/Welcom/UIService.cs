/*
 * Gives the welcome screen one entry point to saves, volume settings and achievements by
 * forwarding calls to a UIModel that it creates. Reads pass straight through. Each write changes
 * the config held by the persistence manager and then calls updateConfig. Memo operations pair the
 * memo itself with its summary slot, and the id also serves as that slot's index.
 */
using UnityEngine;
using System.Collections.Generic;
using AcientSoldier.Manager;

namespace AcientSoldier.Welcom
{
	public class UIService
	{
		UIModel uiModel = null;
		ValueManager valueManager = null;
		public UIService()
		{
			uiModel = new UIModel ();
			valueManager = ValueManager.Instance;
		}

		/// <summary>
		/// 获取回忆录摘要集合
		/// </summary>
		/// <returns></returns>
		public List<Dictionary<string,string>> getMemoSummary()
		{
			return uiModel.getMemoSummary();
		}

		/// <summary>
		/// 获取bgm比例，用于初始化采样显示
		/// </summary>
		/// <returns></returns>
		public float getBgmSlider()
		{
			return uiModel.getBgmSlider();
		}

		/// <summary>
		/// 设置bgm比例
		/// </summary>
		/// <param name="newValue"></param>
		public void setBgmSlider(float newValue)
		{
			uiModel.setBgmSlider(newValue);
			uiModel.updateConfig();
		}

		/// <summary>
		/// 获取音效比例，用于初始化采样显示
		/// </summary>
		/// <returns></returns>
		public float getEffectSlider()
		{
			return uiModel.getEffectSlider();
		}

		/// <summary>
		/// 设置音效比例
		/// </summary>
		/// <param name="newValue"></param>
		public void setEffectSlider(float newValue)
		{
			uiModel.setEffectSlider(newValue);
			uiModel.updateConfig();
		}

		/// <summary>
		/// 保存回忆录
		/// </summary>
		/// <param name="id"></param>
		/// <param name="specificMemo"></param>
		public void preserveMemo(string id,Memo specificMemo)
		{
			uiModel.saveMemo(id, specificMemo);
			// The summary is built from the memo's in-game date and person fields. addMemoSummary
			// parses id as an index and replaces the entry at that position, so id must be a
			// decimal string naming an existing slot. For example, "2" replaces the third entry
			// and leaves the count unchanged.
			DateInGame dat = new DateInGame(specificMemo.CurrentApplicationInfo.DAT.countryName,specificMemo.CurrentApplicationInfo.DAT.yearName,specificMemo.CurrentApplicationInfo.DAT.monthName,specificMemo.CurrentApplicationInfo.DAT.dayName);
			MemoSummaryItem newItem = new MemoSummaryItem(dat,id,specificMemo.CurrentPersonInfo.ROL,specificMemo.CurrentPersonInfo.PAM,specificMemo.CurrentPersonInfo.POST,specificMemo.CurrentPersonInfo.POS);
			uiModel.addMemoSummary(id,newItem);
			uiModel.updateConfig();
		}

		/// <summary>
		/// 加载回忆录
		/// </summary>
		/// <param name="id"></param>
		public Memo loadMemo(string id)
		{
			return uiModel.loadMemo(id);
		}

		/// <summary>
		/// 覆盖回忆录
		/// </summary>
		/// <param name="id"></param>
		/// <param name="specificMemo"></param>
		public void coverMemo(string id, Memo specificMemo)
		{
			DateInGame dat = new DateInGame(specificMemo.CurrentApplicationInfo.DAT.countryName, specificMemo.CurrentApplicationInfo.DAT.yearName, specificMemo.CurrentApplicationInfo.DAT.monthName, specificMemo.CurrentApplicationInfo.DAT.dayName);
			MemoSummaryItem newItem = new MemoSummaryItem(dat, id, specificMemo.CurrentPersonInfo.ROL, specificMemo.CurrentPersonInfo.PAM, specificMemo.CurrentPersonInfo.POST, specificMemo.CurrentPersonInfo.POS);
			// The summary is built from specificMemo before coverMemo runs. The slot is then
			// replaced in the same way as in preserveMemo.
			uiModel.coverMemo(id, specificMemo);
			uiModel.coverMemoSummary(id,newItem);
			uiModel.updateConfig();
		}

		/// <summary>
		/// 删除回忆录
		/// </summary>
		/// <param name="id"></param>
		public void deleteMemo(string id)
		{
			uiModel.deleteMemo(id);
			// The slot is filled with an empty MemoSummaryItem rather than removed, so the ids
			// after it still point at the same summaries.
			uiModel.deleteMemoSummary(id);
			uiModel.updateConfig();
		}

		/// <summary>
		/// 根据id获取成就名
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public string getAchieveNameById(string id)
		{
			return uiModel.getAchieveNameById(id);
		}

		/// <summary>
		/// 根据id获取成就描述
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public string getAchieveDescripById(string id)
		{
			return uiModel.getAchieveDescripById(id);
		}

		/// <summary>
		/// 获取成就列表
		/// </summary>
		/// <returns></returns>
		public Dictionary<string,bool> getAchieveList()
		{
			return uiModel.getAchieveList();
		}
	}
}
