/*
 * Runs the welcome scene's setting dialog. Start takes the language and audio singletons and a
 * UIService, then fills the labels, sets both sliders from the stored volumes, lists the languages
 * in the dropdown and only then adds the change listeners. A slider change saves the new volume
 * and applies it to audio; a language change switches LanguageManager and relabels the welcome and
 * setting dialogs; the close button swaps those panels back and plays a click.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace AcientSoldier.Welcom {
    public class SettingDialog : MonoBehaviour
    {
        Manager.LanguageManager languageManager = null;
        Manager.AudioManager audioManager = null;
        UIService uiService = null;

        // Start is called before the first frame update
        void Start()
        {
            languageManager = Manager.LanguageManager.Instance;
            audioManager = Manager.AudioManager.Instance;
            uiService = new UIService();

            initUI();
        }

        private void initUI() {
            Text bgmText = GameObject.Find("UICanvas").transform.Find("settingDialog/bgmText").GetComponent<Text>();
            Text effectText = GameObject.Find("UICanvas").transform.Find("settingDialog/effectText").GetComponent<Text>();
            Text languageText = GameObject.Find("UICanvas").transform.Find("settingDialog/languageText").GetComponent<Text>();

            Slider bgmSlider = GameObject.Find("UICanvas").transform.Find("settingDialog/bgmSlider").GetComponent<Slider>();
            Slider effectSlider = GameObject.Find("UICanvas").transform.Find("settingDialog/effectSlider").GetComponent<Slider>();
            Dropdown languageDropDown = GameObject.Find("UICanvas").transform.Find("settingDialog/languageDropDown").GetComponent<Dropdown>();
            Button closeButton = GameObject.Find("UICanvas").transform.Find("settingDialog/closeButton").GetComponent<Button>();

            bgmText.text = languageManager.getAString("000009");
            effectText.text = languageManager.getAString("000010");
            languageText.text = languageManager.getAString("000011");

            // Values are set before the listeners are added below, so placing the sliders and
            // dropdown here neither saves the config nor changes the language.
            bgmSlider.value = uiService.getBgmSlider();
            effectSlider.value = uiService.getEffectSlider();

            List<string> temp = languageManager.getLanguageNameList();
            // Clearing first makes dropdown index i the i-th name from getLanguageNameList, and
            // that index is what setLanguage receives on a change.
            languageDropDown.ClearOptions();
            languageDropDown.AddOptions(temp);
            languageDropDown.value = languageManager.getCurrentLanguageIndex();

            bgmSlider.onValueChanged.AddListener((float newValue)=>{onChangeBgmSlider(newValue);});
            effectSlider.onValueChanged.AddListener((float newValue)=>{onChangeEffectSlider(newValue);});
            languageDropDown.onValueChanged.AddListener((int newValue)=>{onChangeLanguageDropdown(newValue);});
            closeButton.onClick.AddListener(()=>{onClickClose();});
        }

        /// <summary>
        /// Runs on every slider value change; UIService saves each value at once, and the audio
        /// volume follows the slider directly.
        /// </summary>
        private void onChangeBgmSlider(float newValue) {
            uiService.setBgmSlider(newValue);
            audioManager.setBGMVolume(newValue);
        }

        private void onChangeEffectSlider(float newValue) {
            uiService.setEffectSlider(newValue);
            audioManager.setSFXVolume(newValue);
        }

        /// <summary>
        /// The language is switched first so the relabel below reads strings in the new language.
        /// The dropdown's own option names are not rebuilt.
        /// </summary>
        private void onChangeLanguageDropdown(int value) {
            languageManager.setLanguage(value);
            changeLanguageUpdateUI();
        }

        private void onClickClose() {
            // Closing hides the setting background and dialog and shows the welcome ones; the
            // setting values were already saved on each change, so nothing is saved here.
            Image welcomBg = GameObject.Find("UICanvas").transform.Find("welcomBg").GetComponent<Image>();
            Image welcomDialog = GameObject.Find("UICanvas").transform.Find("welcomDialog").GetComponent<Image>();
            Image settingBg = GameObject.Find("UICanvas").transform.Find("settingBg").GetComponent<Image>();
            Image settingDialog = GameObject.Find("UICanvas").transform.Find("settingDialog").GetComponent<Image>();

            welcomBg.gameObject.SetActive(true);
            welcomDialog.gameObject.SetActive(true);
            settingBg.gameObject.SetActive(false);
            settingDialog.gameObject.SetActive(false);

            // Plays the CLK1 clip from AudioManager as the click sound.
            Manager.AudioManager.Instance.playAudio(Manager.AudioManager.Instance.CLK1,false);
        }

        /// <summary>
        /// Relabels the four welcome dialog buttons and the three setting dialog labels; no other
        /// text in the scene is touched here.
        /// </summary>
        private void changeLanguageUpdateUI() {
            //欢迎对话框 文本
            Button startButton = GameObject.Find("UICanvas").transform.Find("welcomDialog/startButton").GetComponent<Button>();
            Button memoButton = GameObject.Find("UICanvas").transform.Find("welcomDialog/memoButton").GetComponent<Button>();
            Button settingButton = GameObject.Find("UICanvas").transform.Find("welcomDialog/settingButton").GetComponent<Button>();
            Button achieveButton = GameObject.Find("UICanvas").transform.Find("welcomDialog/achieveButton").GetComponent<Button>();
            startButton.GetComponentInChildren<Text>().text = languageManager.getAString("000006");
            memoButton.GetComponentInChildren<Text>().text = languageManager.getAString("000007");
            settingButton.GetComponentInChildren<Text>().text = languageManager.getAString("000008");
            achieveButton.GetComponentInChildren<Text>().text = languageManager.getAString("0000085");

            //设置对话框 文本
            Text bgmText = GameObject.Find("UICanvas").transform.Find("settingDialog/bgmText").GetComponent<Text>();
            Text effectText = GameObject.Find("UICanvas").transform.Find("settingDialog/effectText").GetComponent<Text>();
            Text languageText = GameObject.Find("UICanvas").transform.Find("settingDialog/languageText").GetComponent<Text>();

            bgmText.text = languageManager.getAString("000009");
            effectText.text = languageManager.getAString("000010");
            languageText.text = languageManager.getAString("000011");
        }
    }
}
