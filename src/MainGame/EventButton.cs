/*
 * Slides the event dialog and its toggle button between an up and a down position on UICanvas.
 * initUI hooks the toggle button and sizes the dialog to the canvas width and the canvas height
 * minus the button's height. It then records the resulting y of both as their up positions. Each
 * click stops any running slide and starts two coroutines that move the button and dialog in steps
 * until they reach the target. turnToDownStatus and turnToUpStatus place both instantly instead.
 * isDialogDown is the state shared by the click handler and those two methods, and decides which
 * way the next click slides.
 */
using AcientSoldier.Manager;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace AcientSoldier.MainGame
{
    public class EventButton : MonoBehaviour
    {

        LanguageManager languageManager;
        AudioManager audioManager;
        float ScreenWidth = 0f;
        float ScreenHeight = 0f;
        /// <summary>
        /// Canvas size in canvas units, read once in initUI. Every slide target, step size and
        /// resize below is derived from it.
        /// </summary>
        float uiCanvasWidth;
        float uiCanvasHeight;

        /// <summary>
        /// Up positions captured once in initUI after the dialog has been laid out. The button's
        /// down target is the negation of its up y.
        /// </summary>
        float eventButtonLocalPositionUpY = 0f;
        float eventDialogLocalPositionUpY = 0f;

        /// <summary>
        /// Share of the canvas height moved per step. For example, a 1920-unit canvas gives 76.8
        /// units per step.
        /// </summary>
        float speedProportion = 0.04f;
        /// <summary>
        /// Pause between steps. WaitForSeconds cannot resume sooner than the next frame, so at most
        /// one step happens per frame.
        /// </summary>
        float dialogMoveTime = 0.01f;

        bool isDialogDown = false;


        void Start()
        {
            languageManager = LanguageManager.Instance;
            audioManager = AudioManager.Instance;
            initUI();
        }

        void initUI()
        {
            Button button = GameObject.Find("UICanvas").transform.Find("eventButton").GetComponent<Button>();
            button.onClick.AddListener(() => { onClickPullOrPush(); });


            ScreenWidth = Screen.width;
            ScreenHeight = Screen.height;
            uiCanvasWidth = GameObject.Find("UICanvas").GetComponent<RectTransform>().rect.width;
            uiCanvasHeight = GameObject.Find("UICanvas").GetComponent<RectTransform>().rect.height;
            RectTransform eventDialogCurTra = GameObject.Find("UICanvas").transform.Find("eventDialog").GetComponent<RectTransform>();
            RectTransform buttonCurTra = GameObject.Find("UICanvas").transform.Find("eventButton").GetComponent<RectTransform>();
            //设置对话框大小和位置

            setSize(eventDialogCurTra, new Vector2(uiCanvasWidth, uiCanvasHeight - buttonCurTra.rect.height));
            // The dialog's anchored y is set to half its own height, after the resize above, so
            // its up position depends on the new height.
            eventDialogCurTra.anchoredPosition = new Vector3(eventDialogCurTra.localPosition.x, eventDialogCurTra.rect.size.y / 2, eventDialogCurTra.localPosition.z);
            // These reads must follow the resize and reposition so the stored up positions reflect
            // the final layout.
            eventButtonLocalPositionUpY = buttonCurTra.localPosition.y;
            eventDialogLocalPositionUpY = eventDialogCurTra.localPosition.y;

        }

        void dialogPullDown()
        {
            RectTransform buttonCurRT = GameObject.Find("UICanvas").transform.Find("eventButton").GetComponent<RectTransform>();
            RectTransform eventDialogCurTra = GameObject.Find("UICanvas").transform.Find("eventDialog").GetComponent<RectTransform>();
            float lerpY = uiCanvasHeight * speedProportion;
            // The button slides to the mirror of its up y, and the dialog slides to y 0.
            StartCoroutine(dialogMoveDown(buttonCurRT, -eventButtonLocalPositionUpY, lerpY, dialogMoveTime));
            StartCoroutine(dialogMoveDown(eventDialogCurTra, 0, lerpY, dialogMoveTime));
            // The dialog grows to the full canvas height as soon as the slide starts, not when it
            // ends.
            setSize(eventDialogCurTra, new Vector2(uiCanvasWidth, uiCanvasHeight));
            audioManager.playAudio(audioManager.ESK, false);
        }

        void dialogPushUp()
        {
            RectTransform buttonCurRT = GameObject.Find("UICanvas").transform.Find("eventButton").GetComponent<RectTransform>();
            RectTransform eventDialogCurTra = GameObject.Find("UICanvas").transform.Find("eventDialog").GetComponent<RectTransform>();
            float lerpY = uiCanvasHeight * speedProportion;
            StartCoroutine(dialogMoveUp(buttonCurRT, eventButtonLocalPositionUpY, lerpY, dialogMoveTime));
            StartCoroutine(dialogMoveUp(eventDialogCurTra, eventDialogLocalPositionUpY, lerpY, dialogMoveTime));
            audioManager.playAudio(audioManager.ESK, false);
        }


        IEnumerator dialogMoveDown(
            RectTransform movingRT,
            float endY,
             float lerp,
             float time
            )
        {
            // The loop waits, then steps, until y is at or below endY. If y already starts there,
            // no step is taken.
            while (movingRT.localPosition.y > endY)
            {
                yield return new WaitForSeconds(time);
                movingRT.localPosition = new Vector3(movingRT.localPosition.x, movingRT.localPosition.y - lerp, movingRT.localPosition.z);
            }
            // The last step can overshoot, so the position is snapped to endY exactly.
            movingRT.localPosition = new Vector3(movingRT.localPosition.x, endY, movingRT.localPosition.z);
        }

        IEnumerator dialogMoveUp(
            RectTransform movingRT,
            float endY,
             float lerp,
             float time)
        {
            // Mirror of dialogMoveDown: it steps upward until y reaches endY.
            while (movingRT.localPosition.y < endY)
            {
                yield return new WaitForSeconds(time);
                movingRT.localPosition = new Vector3(movingRT.localPosition.x, movingRT.localPosition.y + lerp, movingRT.localPosition.z);
            }
            // Snaps away any overshoot left by the final step.
            movingRT.localPosition = new Vector3(movingRT.localPosition.x, endY, movingRT.localPosition.z);
        }
        /// <summary>
        /// Resizes a RectTransform while keeping its pivot point fixed, by splitting the size
        /// change between offsetMin and offsetMax by pivot. For example, pivot y 0.5 and height 800
        /// to 1000 gives a delta of 200: offsetMin.y drops by 100 and offsetMax.y rises by 100.
        /// </summary>
        void setSize(RectTransform trans, Vector2 newSize)
        {
            Vector2 oldSize = trans.rect.size;
            Vector2 deltaSize = newSize - oldSize;
            trans.offsetMin = trans.offsetMin - new Vector2(deltaSize.x * trans.pivot.x, deltaSize.y * trans.pivot.y);
            trans.offsetMax = trans.offsetMax + new Vector2(deltaSize.x * (1f - trans.pivot.x), deltaSize.y * (1f - trans.pivot.y));
        }

        void updateUI()
        {

        }

        /// <summary>
        /// 调整按钮和对话框为下拉状态
        /// </summary>
        public void turnToDownStatus()
        {
            RectTransform buttonCurRT = GameObject.Find("UICanvas").transform.Find("eventButton").GetComponent<RectTransform>();
            RectTransform eventDialogCurTra = GameObject.Find("UICanvas").transform.Find("eventDialog").GetComponent<RectTransform>();
            // Instant placement at the same targets the slide uses, without any animation.
            buttonCurRT.localPosition = new Vector3(buttonCurRT.localPosition.x, -eventButtonLocalPositionUpY, buttonCurRT.localPosition.z);
            eventDialogCurTra.localPosition = new Vector3(eventDialogCurTra.localPosition.x, 0, eventDialogCurTra.localPosition.z);
            isDialogDown = true;
            // The dialog is given the full canvas height in the down state.
            setSize(eventDialogCurTra, new Vector2(uiCanvasWidth, uiCanvasHeight));
        }

        /// <summary>
        /// 调整按钮和对话框为上拉状态
        /// </summary>
        public void turnToUpStatus()
        {
            RectTransform buttonCurRT = GameObject.Find("UICanvas").transform.Find("eventButton").GetComponent<RectTransform>();
            RectTransform eventDialogCurTra = GameObject.Find("UICanvas").transform.Find("eventDialog").GetComponent<RectTransform>();
            buttonCurRT.localPosition = new Vector3(buttonCurRT.localPosition.x, eventButtonLocalPositionUpY, buttonCurRT.localPosition.z);
            // Restores the positions recorded by initUI.
            eventDialogCurTra.localPosition = new Vector3(eventDialogCurTra.localPosition.x, eventDialogLocalPositionUpY, eventDialogCurTra.localPosition.z);
            isDialogDown = false;
            // The up state also resizes the dialog to the full canvas height.
            setSize(eventDialogCurTra, new Vector2(uiCanvasWidth, uiCanvasHeight));
        }

        void OnEnable()
        {

        }

        /// <summary>
        /// Bound to the event button in initUI. Each tap toggles between sliding down and sliding
        /// up.
        /// </summary>
        void onClickPullOrPush()
        {
            // The flag is flipped as soon as the slide starts, so a tap during a slide stops it and
            // reverses toward the other end.
            StopAllCoroutines();
            if (isDialogDown)
            {
                dialogPushUp();
                isDialogDown = false;
            }
            else
            {
                dialogPullDown();
                isDialogDown = true;
            }
        }


    }
}
