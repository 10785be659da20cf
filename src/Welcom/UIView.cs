/*
 * Looks up the memoList component, creates a new scene object holding a Text with fixed content,
 * and fills a dictionary that maps each integer from 0 to 99 to its decimal string, for example 7
 * to "7".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace AcientSoldier.Welcom
{
    public class UIView : MonoBehaviour
    {
        private MemoListContent uiList = null;

        private Dictionary<int,string> data = null;
        // Use this for initialization
        void Start()
        {
            uiList = GameObject.Find("memoList").GetComponent<MemoListContent>();
            data = new Dictionary<int, string>();
            GameObject view = new GameObject();
            view.AddComponent<Text>(); 
            view.GetComponent<Text>().text = "测试1";
            
            for (int i = 0; i < 100; i++)
            {
                data.Add(i,i.ToString());
            }

        }

        // Update is called once per frame
        void Update()
        {
           
        }
    }
}
