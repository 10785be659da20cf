/*
 * Drives one shared pop-up under UICanvas that can ask a yes/no question or show a one-button
 * warning or tip. Start, or initScript, looks up the pop-up and its three buttons by hierarchy
 * path, fills their labels from LanguageManager and wires each button to a handler. The show
 * methods set the text, choose which buttons are visible and then activate the pop-up, and every
 * handler hides it again. The looked-up fields stay null until that setup has run, so a show call
 * must come after it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace AcientSoldier.GenralComponent {
    public class GeneralPopModal : MonoBehaviour
    {
        Manager.LanguageManager languageManager = null;
        /// <summary>
        /// Set by each showAskingPopModal call and replaced by the next one; the warning and tip
        /// paths leave it as it was.
        /// </summary>
        Action< bool> yesOkFunc = null;//回调函数
        
        Image generalPopModal = null;//弹窗
        Text modalText = null;//弹窗文本
        Button ensureButton = null;//确定按钮
        Button cancelButton = null;//取消按钮
        Button otherEnsureButton = null;//其他确定按钮

        // Start is called before the first frame update
        void Start()
        {
            languageManager = Manager.LanguageManager.Instance;
            initUI();
        }

        private void initUI() {
            generalPopModal = GameObject.Find("UICanvas").transform.Find("generalPopModal").GetComponent<Image>();
            modalText = GameObject.Find("UICanvas").transform.Find("generalPopModal/modalText").GetComponent<Text>();
            ensureButton = GameObject.Find("UICanvas").transform.Find("generalPopModal/ensureButton").GetComponent<Button>();
            cancelButton = GameObject.Find("UICanvas").transform.Find("generalPopModal/cancelButton").GetComponent<Button>();
            otherEnsureButton = GameObject.Find("UICanvas").transform.Find("generalPopModal/otherEnsureButton").GetComponent<Button>();

            ensureButton.GetComponentInChildren<Text>().text = languageManager.getAString("000014");
            cancelButton.GetComponentInChildren<Text>().text = languageManager.getAString("000015");
            otherEnsureButton.GetComponentInChildren<Text>().text = languageManager.getAString("000016");

            // RemoveAllListeners clears only listeners added with AddListener; handlers set as
            // persistent events in the Inspector are not removed by it.
            ensureButton.onClick.RemoveAllListeners();
            cancelButton.onClick.RemoveAllListeners();
            otherEnsureButton.onClick.RemoveAllListeners();
            ensureButton.onClick.AddListener(()=>{onClickOkFunc();});
            cancelButton.onClick.AddListener(()=>{onClickCancelFunc();});
            otherEnsureButton.onClick.AddListener(()=>{onClickOtherFunc();});
        }

        /// <summary>
        /// Resizes a RectTransform without moving its pivot point, splitting the size change
        /// between the two edges by the pivot. Example: width 100 to 140 with pivot.x 0.5 gives a
        /// delta of 40, so offsetMin.x drops by 20 and offsetMax.x rises by 20; with pivot.x 0 all
        /// 40 goes to the right edge.
        /// </summary>
        private void changeSize(RectTransform trans, Vector2 newSize) {
            Vector2 oldSize = trans.rect.size;
            Vector2 deltaSize = newSize - oldSize;
            trans.offsetMin = trans.offsetMin - new Vector2(deltaSize.x * trans.pivot.x, deltaSize.y * trans.pivot.y);
            trans.offsetMax = trans.offsetMax + new Vector2(deltaSize.x * (1f - trans.pivot.x), deltaSize.y * (1f - trans.pivot.y));
        }

        /// <summary>
        /// 改变弹窗尺寸到multiple倍
        /// </summary>
        /// <param name="multiple">倍数</param>
        public void magniOrmini(float multiple) {
            RectTransform rect = GameObject.Find("UICanvas").transform.Find("generalPopModal").GetComponent<RectTransform>();
            // The size is read from the current rect on each call, so calls compound: 0.8 on
            // 500×300 gives 400×240, and a second 0.8 gives 320×192.
            changeSize(rect,new Vector2(rect.rect.width*multiple,rect.rect.height*multiple));
        }

        /// <summary>
        /// Lets callers run the setup early, before Unity calls Start. Each run replaces the buttons'
        /// listeners, so a later Start still leaves each button one listener.
        /// </summary>
        public void initScript() {
            Start();
        }
        /// <summary>
        /// 显示询问式弹窗
        /// </summary>
        /// <param name="popModalText">弹窗文本</param>
        /// <param name="yesOkFunc">回调函数</param>
        public void showAskingPopModal(string popModalText,Action<bool> yesOkFunc) {
            modalText.text = popModalText;
            this.yesOkFunc = yesOkFunc;
            ensureButton.gameObject.SetActive(true);
            cancelButton.gameObject.SetActive(true);
            otherEnsureButton.gameObject.SetActive(false);
            generalPopModal.gameObject.SetActive(true);
        }
        /// <summary>
        /// 显示警告弹窗
        /// </summary>
        /// <param name="popModalText">弹窗文本</param>
        public void showWarningPopModal(string popModalText) {
            // Warning and tip set the same layout: only the other button is shown, and its handler
            // just hides the pop-up.
            modalText.text = popModalText;
            ensureButton.gameObject.SetActive(false);
            cancelButton.gameObject.SetActive(false);
            otherEnsureButton.gameObject.SetActive(true);
            generalPopModal.gameObject.SetActive(true);
        }
        /// <summary>
        /// 显示提示弹窗
        /// </summary>
        /// <param name="popModalText">弹窗文本</param>
        public void showTipsPopModal(string popModalText) {
            modalText.text = popModalText;
            ensureButton.gameObject.SetActive(false);
            cancelButton.gameObject.SetActive(false);
            otherEnsureButton.gameObject.SetActive(true);
            generalPopModal.gameObject.SetActive(true);
        }

        /// <summary>
        /// 确定按钮处理函数
        /// </summary>
        private void onClickOkFunc() {
            // Only this button calls the stored callback, and always with true; cancel hides the
            // pop-up without calling it. The callback runs while the pop-up is still shown, and
            // the hide follows after it returns.
            yesOkFunc(true);
            generalPopModal.gameObject.SetActive(false);
        }

        /// <summary>
        /// 取消按钮处理函数
        /// </summary>
        private void onClickCancelFunc() {
            generalPopModal.gameObject.SetActive(false);
        }
        /// <summary>
        /// 确定按钮处理函数,用于警告和提示窗口
        /// </summary>
        private void onClickOtherFunc() {
            generalPopModal.gameObject.SetActive(false);
        }
    }
}
