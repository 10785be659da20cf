/*
 * Drives the welcome menu. At Start it shows the welcome background and dialog, hides the memo,
 * setting and achievement panels, labels the four buttons through LanguageManager and wires up
 * their clicks. The Memo, Setting and Achievement buttons only switch panels under UICanvas by
 * activating and deactivating objects. The Start button prepares a new game on ValueManager and
 * EventManager and then loads the mainGame scene asynchronously. Every lookup goes through
 * GameObject.Find("UICanvas"), which finds only active objects, so the canvas must be active
 * whenever these methods run.
 */
using UnityEngine;
using UnityEngine.UI;
using AcientSoldier.Manager;
using AcientSoldier.Welcom;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace AcientSoldier.welcom
{
	public class WelcomDialog : MonoBehaviour
	{
		/// <summary>
		/// These are assigned in Start and used by the click handlers, which can only fire after
		/// Start has registered the listeners.
		/// </summary>
		private LanguageManager languageManager;
		private EventManager eventManager;
		AudioManager audioManager = null;
        // Start is called before the first frame update
        void Start()
        {
            languageManager = LanguageManager.Instance;
			eventManager = EventManager.Instance;
			audioManager = AudioManager.Instance;
            initUI();
        }

		/// <summary>
		/// 初始化界面
		/// </summary>
		private void initUI()
		{
			// Unlike GameObject.Find, transform.Find also reaches inactive children, which is why
			// the hidden panels can be found here and in the click handlers.
			Image welcomBg = GameObject.Find("UICanvas").transform.Find("welcomBg").GetComponent<Image>();
			Image welcomDlg = GameObject.Find("UICanvas").transform.Find("welcomDialog").GetComponent<Image>();
			Button startBtn = GameObject.Find("UICanvas").transform.Find("welcomDialog/startButton").GetComponent<Button>();
			Button memoBtn = GameObject.Find("UICanvas").transform.Find("welcomDialog/memoButton").GetComponent<Button>();
			Button settingBtn = GameObject.Find("UICanvas").transform.Find("welcomDialog/settingButton").GetComponent<Button>();
			Button achieveBtn = GameObject.Find("UICanvas").transform.Find("welcomDialog/achieveButton").GetComponent<Button>();

			Image memoBg = GameObject.Find("UICanvas").transform.Find("memoBg").GetComponent<Image>();
			Image memoDlg = GameObject.Find("UICanvas").transform.Find("memoDialog").GetComponent<Image>();
			Image settingBg = GameObject.Find("UICanvas").transform.Find("settingBg").GetComponent<Image>();
			Image settingDlg = GameObject.Find("UICanvas").transform.Find("settingDialog").GetComponent<Image>();
			Image achieveDlg = GameObject.Find("UICanvas").transform.Find("achieveDialog").GetComponent<Image>();

			//设置显示
			welcomBg.gameObject.SetActive(true);
			welcomDlg.gameObject.SetActive(true);
			memoBg.gameObject.SetActive(false);
			memoDlg.gameObject.SetActive(false);
			settingBg.gameObject.SetActive(false);
			settingDlg.gameObject.SetActive(false);
			achieveDlg.gameObject.SetActive(false);

			//设置文本
			startBtn.GetComponentInChildren<Text>().text = languageManager.getAString("000006");
			memoBtn.GetComponentInChildren<Text>().text = languageManager.getAString("000007");
			settingBtn.GetComponentInChildren<Text>().text = languageManager.getAString("000008");
			achieveBtn.GetComponentInChildren<Text>().text = languageManager.getAString("0000085");

			//设置监听
			startBtn.onClick.AddListener(delegate() { onClickStart(); audioManager.playAudio(audioManager.CLK1,false); });
			// Each listener runs its handler first and then plays CLK1. initUI is called only from
			// Start, so each button gets exactly one listener per component.
			memoBtn.onClick.AddListener(delegate() { onClickMemo(); audioManager.playAudio(audioManager.CLK1,false); });
			settingBtn.onClick.AddListener(delegate() { onClickSetting(); audioManager.playAudio(audioManager.CLK1,false); });
			achieveBtn.onClick.AddListener(delegate() { onClickAchieve(); audioManager.playAudio(audioManager.CLK1,false); });
		}

		/// <summary>
		/// 更新UI（切换语言时用）
		/// </summary>
		private void updateUI()
		{
			// Sets only the four labels, using the same keys as initUI. Visibility and listeners
			// are left alone, so this can run any number of times without adding handlers.
			Button startBtn = GameObject.Find("UICanvas").transform.Find("welcomDialog/startButton").GetComponent<Button>();
			Button memoBtn = GameObject.Find("UICanvas").transform.Find("welcomDialog/memoButton").GetComponent<Button>();
			Button settingBtn = GameObject.Find("UICanvas").transform.Find("welcomDialog/settingButton").GetComponent<Button>();
			Button achieveBtn = GameObject.Find("UICanvas").transform.Find("welcomDialog/achieveButton").GetComponent<Button>();
			//更新文本
			startBtn.GetComponentInChildren<Text>().text = languageManager.getAString("000006");
			memoBtn.GetComponentInChildren<Text>().text = languageManager.getAString("000007");
			settingBtn.GetComponentInChildren<Text>().text = languageManager.getAString("000008");
			achieveBtn.GetComponentInChildren<Text>().text = languageManager.getAString("0000085");
		}

		/// <summary>
		/// 点击开始
		/// </summary>
		private void onClickStart()
		{
			ValueManager valueManager = ValueManager.Instance;
			// These values must be set before newGameInitGameValue and initEvent, which run on the
			// same ValueManager before the scene loads.
			valueManager.isNewGame = true;
			valueManager.curScene = 1;
			valueManager.newGameInitGameValue();
			eventManager.initEvent();
			// The load is asynchronous, so this call returns at once, and the click sound that the
			// listener plays after this handler still runs.
			SceneManager.LoadSceneAsync("mainGame");
		}

		/// <summary>
		/// 点击回忆录
		/// </summary>
		private void onClickMemo()
		{
			Image welcomBg = GameObject.Find("UICanvas").transform.Find("welcomBg").GetComponent<Image>();
			Image welcomDlg = GameObject.Find("UICanvas").transform.Find("welcomDialog").GetComponent<Image>();
			Image memoBg = GameObject.Find("UICanvas").transform.Find("memoBg").GetComponent<Image>();
			Image memoDlg = GameObject.Find("UICanvas").transform.Find("memoDialog").GetComponent<Image>();
			// Only the welcome background is switched off here; the memo panel is shown by
			// activating its background and its dialog.
			welcomBg.gameObject.SetActive(false);
			memoBg.gameObject.SetActive(true);
			memoDlg.gameObject.SetActive(true);
		}

		/// <summary>
		/// 点击设置
		/// </summary>
		private void onClickSetting()
		{
			Image welcomBg = GameObject.Find("UICanvas").transform.Find("welcomBg").GetComponent<Image>();
			Image settingBg = GameObject.Find("UICanvas").transform.Find("settingBg").GetComponent<Image>();
			Image settingDlg = GameObject.Find("UICanvas").transform.Find("settingDialog").GetComponent<Image>();
			// Follows the same pattern as onClickMemo, using the setting panel's background and
			// dialog.
			welcomBg.gameObject.SetActive(false);
			settingBg.gameObject.SetActive(true);
			settingDlg.gameObject.SetActive(true);
		}

		/// <summary>
		/// 点击成就
		/// </summary>
		private void onClickAchieve()
		{
			Image welcomBg = GameObject.Find("UICanvas").transform.Find("welcomBg").GetComponent<Image>();
			Image memoBg = GameObject.Find("UICanvas").transform.Find("memoBg").GetComponent<Image>();
			Image achieveDlg = GameObject.Find("UICanvas").transform.Find("achieveDialog").GetComponent<Image>();
			welcomBg.gameObject.SetActive(false);
			// The achievement dialog is shown over memoBg, the same backdrop that the memo panel
			// uses.
			memoBg.gameObject.SetActive(true);
			achieveDlg.gameObject.SetActive(true);
		}

		
	}
}
