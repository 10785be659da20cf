/*
 * Fills the achievement dialog with one row per achievement each time the component is enabled.
 * OnEnable clears previously created rows, asks UIService for the id-to-unlocked map and
 * instantiates itemPrefab under this object's transform for every entry. Start only sizes the grid
 * cells of the list's Content. Rows are kept in lists so that the next enable can destroy them
 * before rebuilding.
 */
using AcientSoldier.Manager;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace AcientSoldier.Welcom
{
	public class AchieveListContent : MonoBehaviour
	{
		//成就条
		public Image itemPrefab = null;
		public Image emptyItemPrefab = null;
		List<Image> lists = null;
		UIService uiService = null;
		LanguageManager languageManager = null;
		ValueManager valueManager = null;
		EventManager eventManager = null;
		// Start is called before the first frame update
		void Start()
		{
			uiService = new UIService();
			languageManager = LanguageManager.Instance;
			valueManager = ValueManager.Instance;
			eventManager = EventManager.Instance;
			initUI();
		}

		/// <summary>
		/// 初始化界面
		/// </summary>
		private void initUI()
		{
			RectTransform whole = GameObject.Find("UICanvas").transform.Find("achieveDialog/achieveList").GetComponent<RectTransform>();
			GridLayoutGroup content = GameObject.Find("UICanvas").transform.Find("achieveDialog/achieveList/Viewport/Content").GetComponent<GridLayoutGroup>();
			//content的宽度是整体宽度减去20，高度是整体高度的一半减去10
			content.cellSize = new Vector2(whole.rect.width - 20f, whole.rect.height / 2f - 10f);
		}

		/// <summary>
		/// 显示成就条
		/// </summary>
		private void showAchieves()
		{
			ClearList();
			Dictionary<string,bool> achieveDic = uiService.getAchieveList();
			//遍历成就集合
			foreach (KeyValuePair<string,bool> achieveItem in achieveDic)
			{
				AddItem(achieveItem);
			}
		}

		/// <summary>
		/// Unity runs OnEnable before Start on the first activation, so the services are created
		/// here as well; otherwise showAchieves would find uiService and languageManager still null
		/// the first time. The list is rebuilt on every enable, so it reflects the config as it is
		/// each time the dialog opens.
		/// </summary>
		private void OnEnable()
		{
			uiService = new UIService();
			languageManager = LanguageManager.Instance;
			valueManager = ValueManager.Instance;
			showAchieves();
		}

		/// <summary>
		/// 改变大小
		/// </summary>
		/// <param name="trans"></param>
		/// <param name="newSize"></param>
		void changeSize(RectTransform trans, Vector2 newSize)
		{
			// Keeps the pivot point fixed by splitting the size change between the two offsets
			// according to the pivot. Example: with pivot (0.5, 0.5), changing the width from 100
			// to 200 gives a delta of 100, so offsetMin.x drops by 50 and offsetMax.x rises by 50.
			Vector2 oldSize = trans.rect.size;
			Vector2 deltaSize = newSize - oldSize;
			trans.offsetMin = trans.offsetMin - new Vector2(deltaSize.x * trans.pivot.x, deltaSize.y * trans.pivot.y);
			trans.offsetMax = trans.offsetMax + new Vector2(deltaSize.x * (1f - trans.pivot.x), deltaSize.y * (1f - trans.pivot.y));
		}
		
        /// <summary>
        /// 添加一个成就项
        /// </summary>
        /// <param name="achieveItem"></param>
        void AddItem(KeyValuePair<string,bool> achieveItem)
		{
			Image item = Instantiate(itemPrefab, transform);
			Image memoStateImg = item.transform.Find("rightPart").GetComponent<Image>();
			Text descriptText = item.transform.Find("descriptionText").GetComponent<Text>();
			memoStateImg.gameObject.SetActive(false);
			RectTransform whole = GameObject.Find("UICanvas").transform.Find("achieveDialog/achieveList").GetComponent<RectTransform>();
			RectTransform descriptTextRectTrans = item.transform.Find("descriptionText").GetComponent<RectTransform>();
			changeSize(descriptTextRectTrans, new Vector2(whole.rect.width, whole.rect.height - 20));
			//获得成就了就获得成就名和成就描述，否则只获得成就名
			if (achieveItem.Value)
            {
				descriptText.text = uiService.getAchieveNameById(achieveItem.Key) +"\n"+ uiService.getAchieveDescripById(achieveItem.Key);
			}
            else
            {
				descriptText.text = uiService.getAchieveNameById(achieveItem.Key) + "\n" + languageManager.getAString("0000565");
			}
			lists.Add(item);
		}

        /// <summary>
        /// 删除所有项目
        /// </summary>
        private void ClearList()
		{
			// lists is null before the first call; after that, every row made by AddItem is
			// destroyed and the list is replaced with an empty one.
			if (lists != null)
			{
				for (int i = 0; i < lists.Count; i++)
				{
					Destroy(lists[i].gameObject);
				}
			}
			lists = new List<Image>();
		}
	}
}
