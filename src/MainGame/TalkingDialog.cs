/*
 * Shows a short news text one paragraph at a time. initScript caches the singletons, the text
 * field and the next-button listener, and it must run before showDialog. showDialog rebuilds a
 * four-item paragraph list from the current memo's application info, shows the first item and
 * activates the dialog. Each next click shows the following item until all have been seen, and the
 * next click after that hides the dialog.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using AcientSoldier.Manager;

namespace AcientSoldier.MainGame
{
    public class TalkingDialog : MonoBehaviour
    {
        private LanguageManager languageManager = null;
        private ValueManager valueManager = null;

        private Text talkingText = null;
        /// <summary>
        /// Paragraphs per showing. updateNews adds exactly this many entries on either branch, and
        /// onClickNextParag closes the dialog when curParagraph reaches it, so the two must stay
        /// equal.
        /// </summary>
        private int talkingParagraphCount = 4;
        /// <summary>
        /// Index of the next paragraph to display, not of the one on screen.
        /// </summary>
        private int curParagraph = 0;

        private List<string> talkingList = null;

        private void initUI(){
           Button nextButton = GameObject.Find("UICanvas").transform.Find("newsTalkingDialog/nextButton").GetComponent<Button>();
           talkingText = GameObject.Find("UICanvas").transform.Find("newsTalkingDialog/talkingText").GetComponent<Text>();

            nextButton.onClick.AddListener(()=>{
                onClickNextParag();
            });
        }

        public void initScript(){
            languageManager = LanguageManager.Instance;
            valueManager = ValueManager.Instance;
            initUI();
        }

        public void showDialog(){
            updateNews();
            Image newsTalkingDialog = GameObject.Find("UICanvas").transform.Find("newsTalkingDialog").GetComponent<Image>();
            newsTalkingDialog.gameObject.SetActive(true);
        }

        /// <summary>
        /// Builds all six candidate strings by joining localised keys with the country, date, LDR,
        /// ARM and NAT values, separated by spaces, and then keeps four of them depending on ISM.
        /// </summary>
        private void updateNews(){

            string content_1 = languageManager.getAString("000037");
            string content_2 = languageManager.getAString("000031") + " "+ 
                                languageManager.getAString(valueManager.curMemo.CurrentApplicationInfo.DAT.countryName)  + " "+
                                languageManager.getYearName(valueManager.curMemo.CurrentApplicationInfo.DAT.yearName) +" "+
                                languageManager.getMonthName(valueManager.curMemo.CurrentApplicationInfo.DAT.monthName) +" "+
                                languageManager.getDayName(valueManager.curMemo.CurrentApplicationInfo.DAT.dayName);
            string content_3 = languageManager.getAString("000032");                 
            string content_4 = languageManager.getAString("000033") + " "+ languageManager.getAString(valueManager.curMemo.CurrentApplicationInfo.LDR);
            string content_5 = languageManager.getAString("000034");                
            string content_6 = languageManager.getAString("000035") + " "+ languageManager.getAString(valueManager.curMemo.CurrentApplicationInfo.ARM) + " "+
                                languageManager.getAString("000036") + " "+ languageManager.getAString(valueManager.curMemo.CurrentApplicationInfo.NAT);

            talkingList = new List<string>();
            curParagraph = 0;
            // ISM is compared with the string "true". That case uses content_3 and content_5, and
            // any other value uses content_4 and content_6; content_1 and content_2 open the list
            // either way.
            if(valueManager.curMemo.CurrentApplicationInfo.ISM == "true"){
              talkingList.Add(content_1);
              talkingList.Add(content_2);
              talkingList.Add(content_3);   
              talkingList.Add(content_5);   
            }
            else{
              talkingList.Add(content_1);
              talkingList.Add(content_2);
              talkingList.Add(content_4);   
              talkingList.Add(content_6);   
            }

            // Shows paragraph 0 and leaves curParagraph at 1.
            talkingText.text = talkingList[curParagraph];
            curParagraph++;
        }

        private void onClickNextParag(){
            // For example, after showDialog curParagraph is 1; three clicks show items 1, 2 and 3
            // and leave it at 4, and the fourth click hides the dialog. The next showDialog
            // rebuilds the list and resets the counter.
            if(curParagraph == talkingParagraphCount){
                Image newsTalkingDialog = GameObject.Find("UICanvas").transform.Find("newsTalkingDialog").GetComponent<Image>();
                newsTalkingDialog.gameObject.SetActive(false);
            }
            else{
                talkingText.text = talkingList[curParagraph];
                curParagraph++;
            }
        }
    }
}
