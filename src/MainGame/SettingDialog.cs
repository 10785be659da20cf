/*
 * Runs the settings dialog of the welcome screen. Start creates a UIService and fills the labels,
 * the two volume sliders and the language drop-down from stored values, and only then attaches the
 * change handlers. A slider move is saved through UIService and applied to AudioManager at once. A
 * language change goes to LanguageManager and is followed by relabelling this dialog and the
 * welcome dialog's buttons. Closing swaps the settings background and dialog back for the welcome
 * ones.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using AcientSoldier.Manager;

namespace AcientSoldier.MainGame
{
    public class SettingDialog : MonoBehaviour
    {
        private LanguageManager languageManager = null;
        private AudioManager audioManager = null;
        /// <summary>
        /// Created in Start rather than fetched as a singleton; it supplies the initial slider
        /// values and receives every change.
        /// </summary>
        private UIService uiService = null;

        void Start()
        {
            languageManager = LanguageManager.Instance;
            audioManager = AudioManager.Instance;
            uiService = new UIService();
            initUI();
        }

        /// <summary>
        /// The paths run from the active UICanvas object down to settingDialog's children, which
        /// Transform.Find reaches even while they are inactive.
        /// </summary>
        private void initUI(){
           Text bgmText = GameObject.Find("UICanvas").transform.Find("settingDialog/bgmText").GetComponent<Text>();
           Text effectText = GameObject.Find("UICanvas").transform.Find("settingDialog/effectText").GetComponent<Text>();
           Text languageText = GameObject.Find("UICanvas").transform.Find("settingDialog/languageText").GetComponent<Text>();

           Slider bgmSlider = GameObject.Find("UICanvas").transform.Find("settingDialog/bgmSlider").GetComponent<Slider>();
           Slider effectSlider = GameObject.Find("UICanvas").transform.Find("settingDialog/effectSlider").GetComponent<Slider>();

           Dropdown languageDropDown = GameObject.Find("UICanvas").transform.Find("settingDialog/languageDropDown").GetComponent<Dropdown>();
           Button closeButton = GameObject.Find("UICanvas").transform.Find("settingDialog/closeButton").GetComponent<Button>();

           bgmText.text = languageManager.getAString("000009");
           effectText.text = languageManager.getAString("0000010");
           languageText.text = languageManager.getAString("0000011");

           // These values are assigned before any listener is attached below, so the assignment
           // does not call the change handlers and write the same values straight back.
           bgmSlider.value = uiService.getBgmSlider();
           effectSlider.value = uiService.getEffectSlider();

            List<string> languageList = languageManager.getLanguageNameList();

            // The options are rebuilt from getLanguageNameList, so drop-down index i is entry i of
            // that list, and that index is what gets passed to setLanguage.
            languageDropDown.ClearOptions();
            languageDropDown.AddOptions(languageList);
            
            languageDropDown.value = languageManager.getCurrentLanguageIndex();

            bgmSlider.onValueChanged.AddListener((float newValue)=>{
                onChangeBgmSlider(newValue);
            });
            effectSlider.onValueChanged.AddListener((float newValue)=>{
                onChangeEffectSlider(newValue);
            });
            languageDropDown.onValueChanged.AddListener((int newValue)=>{
                onChangeLanguageDropdown(newValue);
            });
            closeButton.onClick.AddListener(()=>{
                onClickClose();
            });

        }

        /// <summary>
        /// Re-reads the labels and reselects the current language. The drop-down listener is
        /// already attached by then, so assigning a different index here fires
        /// onChangeLanguageDropdown.
        /// </summary>
        private void updateUI(){
           Text bgmText = GameObject.Find("UICanvas").transform.Find("settingDialog/bgmText").GetComponent<Text>();
           Text effectText = GameObject.Find("UICanvas").transform.Find("settingDialog/effectText").GetComponent<Text>();
           Text languageText = GameObject.Find("UICanvas").transform.Find("settingDialog/languageText").GetComponent<Text>();

           Slider bgmSlider = GameObject.Find("UICanvas").transform.Find("settingDialog/bgmSlider").GetComponent<Slider>();
           Slider effectSlider = GameObject.Find("UICanvas").transform.Find("settingDialog/effectSlider").GetComponent<Slider>();

           Dropdown languageDropDown = GameObject.Find("UICanvas").transform.Find("settingDialog/languageDropDown").GetComponent<Dropdown>();
           Button closeButton = GameObject.Find("UICanvas").transform.Find("settingDialog/closeButton").GetComponent<Button>();

           bgmText.text = languageManager.getAString("000009");
           effectText.text = languageManager.getAString("0000010");
           languageText.text = languageManager.getAString("0000011");

            languageDropDown.value = languageManager.getCurrentLanguageIndex();
        }

        /// <summary>
        /// Each slider move is saved through UIService and then applied to AudioManager, with the
        /// same float passed to both.
        /// </summary>
        private void onChangeBgmSlider(float newValue){
            uiService.setBgmSlider(newValue);
            audioManager.setBGMVolume(newValue);
        }
        private void onChangeEffectSlider(float newValue){
            uiService.setEffectSlider(newValue);
            audioManager.setSFXVolume(newValue);
        }
        /// <summary>
        /// setLanguage runs before the relabelling, so the strings read in changeLanguageUpdateUI
        /// come after the change.
        /// </summary>
        private void onChangeLanguageDropdown(int value){
            languageManager.setLanguage(value);
            changeLanguageUpdateUI();
        }

        /// <summary>
        /// Reverses the opening of settings: the welcome background and dialog are reactivated, the
        /// settings ones are hidden, and then CLK1 plays. The settings objects are found by path
        /// rather than through gameObject.
        /// </summary>
        private void onClickClose(){
            Image welcomBg = GameObject.Find("UICanvas").transform.Find("welcomBg").GetComponent<Image>();
            Image welcomDialog = GameObject.Find("UICanvas").transform.Find("welcomDialog").GetComponent<Image>();
            Image settingBg = GameObject.Find("UICanvas").transform.Find("settingBg").GetComponent<Image>();
            Image settingDialog = GameObject.Find("UICanvas").transform.Find("settingDialog").GetComponent<Image>();
            welcomBg.gameObject.SetActive(true);
            welcomDialog.gameObject.SetActive(true);
            settingBg.gameObject.SetActive(false);
            settingDialog.gameObject.SetActive(false);
            AudioManager.Instance.playAudio(AudioManager.Instance.CLK1,false);
        }

        /// <summary>
        /// Relabels the three welcome buttons through the first Text in each button's hierarchy,
        /// then the three settings labels. The sliders and the drop-down are left unchanged.
        /// </summary>
        private void changeLanguageUpdateUI(){
            Button startButton = GameObject.Find("UICanvas").transform.Find("welcomDialog/startButton").GetComponent<Button>();
            Button memoButton = GameObject.Find("UICanvas").transform.Find("welcomDialog/memoButton").GetComponent<Button>();
            Button settingButton = GameObject.Find("UICanvas").transform.Find("welcomDialog/settingButton").GetComponent<Button>();

            startButton.GetComponentInChildren<Text>().text = languageManager.getAString("000006");
            memoButton.GetComponentInChildren<Text>().text = languageManager.getAString("000007");
            settingButton.GetComponentInChildren<Text>().text = languageManager.getAString("000008");
   
           Text bgmText = GameObject.Find("UICanvas").transform.Find("settingDialog/bgmText").GetComponent<Text>();
           Text effectText = GameObject.Find("UICanvas").transform.Find("settingDialog/effectText").GetComponent<Text>();
           Text languageText = GameObject.Find("UICanvas").transform.Find("settingDialog/languageText").GetComponent<Text>();

           bgmText.text = languageManager.getAString("000009");
           effectText.text = languageManager.getAString("0000010");
           languageText.text = languageManager.getAString("0000011");
        }
    }
}
