using LitJson;
using System.Collections.Generic;
using System.Globalization;
using AcientSoldier.Manager;
using UnityEngine;

namespace AcientSoldier.Welcom
{
	/// <summary>
	/// Reads and edits the memoir summaries, volume settings and achievements held in the
	/// persistence manager's configInfo. Nothing reaches disk until updateConfig is called.
	/// </summary>
	public class UIModel
	{
		PersistenceManager persistenceManager = null;
		LanguageManager languageManager = null;

		public UIModel()
		{
			persistenceManager = PersistenceManager.Instance;
			languageManager = LanguageManager.Instance;
		}

		/// <summary>
		/// 获取回忆录摘要
		/// </summary>
		/// <returns></returns>
		public List<Dictionary<string, string>> getMemoSummary()
		{
			return persistenceManager.getMemoSummary();
		}

		/// <summary>
		/// 添加一条摘要
		/// </summary>
		/// <param name="id"></param>
		public void addMemoSummary(string id,MemoSummaryItem newItem)
		{
			// The summary list is round-tripped through JSON to get typed items;
			// configInfo["memoSummry"] must exist and be an array.
			List<MemoSummaryItem> allSummaries = JsonMapper.ToObject<List<MemoSummaryItem>>(persistenceManager.configInfo["memoSummry"].ToJson());
			//把对应id的摘要移除
			allSummaries.Remove(allSummaries[int.Parse(id)]);
			//把新回忆录的摘要插入到对应id的位置
			allSummaries.Insert(int.Parse(id), newItem);
			// The edited list replaces the whole "memoSummry" entry; the change is only in memory.
			persistenceManager.configInfo["memoSummry"] = JsonMapper.ToObject(JsonMapper.ToJson(allSummaries));
		}

		/// <summary>
		/// 覆盖一条摘要
		/// </summary>
		/// <param name="id"></param>
		/// <param name="newItem"></param>
		public void coverMemoSummary(string id, MemoSummaryItem newItem)
		{
			List<MemoSummaryItem> allSummaries = JsonMapper.ToObject<List<MemoSummaryItem>>(persistenceManager.configInfo["memoSummry"].ToJson());
			//把对应id的摘要移除
			allSummaries.Remove(allSummaries[int.Parse(id)]);
			//把新回忆录的摘要插入到对应id的位置
			allSummaries.Insert(int.Parse(id), newItem);
			persistenceManager.configInfo["memoSummry"] = JsonMapper.ToObject(JsonMapper.ToJson(allSummaries));
		}

		/// <summary>
		/// 删除一条摘要
		/// </summary>
		/// <param name="id"></param>
		public void deleteMemoSummary(string id)
		{
			List<MemoSummaryItem> allSummaries = JsonMapper.ToObject<List<MemoSummaryItem>>(persistenceManager.configInfo["memoSummry"].ToJson());
			//把对应位置上的摘要移除
			allSummaries.Remove(allSummaries[int.Parse(id)]);
			//在这个id的位置上插入一个空对象
			allSummaries.Insert(int.Parse(id), new MemoSummaryItem());
			//转换成JsonData并更新json
			persistenceManager.configInfo["memoSummry"] = JsonMapper.ToObject(JsonMapper.ToJson(allSummaries));
			Debug.Log(persistenceManager.configInfo["memoSummry"].ToJson());
		}

		/// <summary>
		/// 加载回忆录
		/// </summary>
		/// <param name="id"></param>
		public Memo loadMemo(string id)
		{
			return persistenceManager.loadMemo(id);
		}

		/// <summary>
		/// 保存回忆录
		/// </summary>
		/// <param name="id"></param>
		public void saveMemo(string id, Memo specificMemo)
		{
			persistenceManager.saveMemo(id,specificMemo);
		}

		/// <summary>
		/// 覆盖回忆录
		/// </summary>
		/// <param name="id"></param>
		/// <param name="specificMemo"></param>
		public void coverMemo(string id,Memo specificMemo)
		{
			persistenceManager.coverMemo(id, specificMemo);
		}

		/// <summary>
		/// 删除回忆录
		/// </summary>
		/// <param name="id"></param>
		public void deleteMemo(string id)
		{
			persistenceManager.deleteMemo(id);
		}

		/// <summary>
		/// 获取配置文件中的bgm音量比例
		/// </summary>
		/// <returns></returns>
		public float getBgmSlider()
		{
			// The ratio is stored as a string in the invariant culture, the format setBgmSlider writes.
			return float.Parse(persistenceManager.configInfo["bgmProportion"].ToString(), CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// 设置配置文件中的音乐音量比例
		/// </summary>
		/// <param name="newValue"></param>
		public void setBgmSlider(float newValue)
		{
			// Stored as text in the invariant culture; read back by getBgmSlider.
			persistenceManager.configInfo["bgmProportion"]= newValue.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// 获取配置文件中 的音效音量比例
		/// </summary>
		/// <returns></returns>
		public float getEffectSlider()
		{
			return float.Parse(persistenceManager.configInfo["effectProportion"].ToString(), CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// 设置配置文件中的音效音量比例
		/// </summary>
		/// <param name="newValue"></param>
		public void setEffectSlider(float newValue)
		{
			persistenceManager.configInfo["effectProportion"]= newValue.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// 更新可能改过的配置文件
		/// </summary>
		public void updateConfig()
		{
			persistenceManager.updateConfig();
		}

		/// <summary>
		/// 根据id获取成就名
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public string getAchieveNameById(string id)
		{
			return languageManager.getAString(persistenceManager.getObjectNameId(id));
		}

		/// <summary>
		/// 根据id获取成就描述
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public string getAchieveDescripById(string id)
		{
			return languageManager.getAString(persistenceManager.getObjectDescrId(id));
		}

		/// <summary>
		/// 获取成就列表
		/// </summary>
		/// <returns></returns>
		public Dictionary<string,bool> getAchieveList()
		{
			Dictionary<string, bool> achieveDic = new Dictionary<string, bool> ();
			// The loop expects each entry in "achievement" to have "id" and a "trigger" that
			// parses as true or false.
			int num = persistenceManager.configInfo["achievement"].Count;
			
			for(int i = 0; i < num; i++)
            {
				// Dictionary.Add throws on a duplicate id, so achievement ids must be unique.
				achieveDic.Add(persistenceManager.configInfo["achievement"][i]["id"].ToString(),bool.Parse(persistenceManager.configInfo["achievement"][i]["trigger"].ToString()));
			}
			return achieveDic;
		}
	}
}
