/*
 * Fills a two-entry language dropdown, starts with Chinese active and switches every localization
 * to the language picked through GetValue. Start also runs a coroutine that fills the slider step
 * by step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Lean.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace mainGame
{
    public class Test : MonoBehaviour
    {
        private GameObject image ;

        private Slider slider;
        private Text text;
        private Dropdown dropdown;
        void Start()
        {
            // Both objects must exist in the scene under these exact names when Start runs.
            dropdown = GameObject.Find("Dropdown").GetComponent<Dropdown>();
            slider = GameObject.Find("Slider").GetComponent<Slider>();


            // The Chinese label comes first at index 0, matching the Chinese language set below.
            List<string> data = new List<string>();
            data.Add("简体中文" );
            data.Add("English");
            dropdown.ClearOptions();
            dropdown.AddOptions(data);

            LeanLocalization.SetCurrentLanguageAll("Chinese");
            
            StartCoroutine(sliderPush(0.01f, 0.1f));

        }

       

        // Update is called once per frame
        void Update()
        {
           
        }

        private void changeLanguage()
        {
            LeanLocalization.SetCurrentLanguageAll("English");
        }

        public void  GetValue(int i)
        {
            Dropdown dropdown = GameObject.Find("Dropdown").GetComponent<Dropdown>();
            // Reads the selected option's label and does not use the index argument.
            string text = dropdown.options[dropdown.value].text;
            Debug.Log(text);

            string key = "Chinese";
            // The Chinese label maps to the language name "Chinese". Any other label, such as
            // "English", is passed on unchanged as the language name, so the labels must match
            // language names.
            if (text.Equals("简体中文"))
            {
                key = "Chinese";
            }
            else
                key = text;
            
            LeanLocalization.SetCurrentLanguageAll(key);
        }


        /// <summary>
        /// Raises the slider by lerp every time seconds until the value reaches 1. With 0.01 and 0.1
        /// that is about 100 steps, roughly ten seconds.
        /// </summary>
        IEnumerator sliderPush(float lerp, float time)
        {
            // The value is reset so the fill always starts from empty.
            slider.value = 0;
            while (slider.value < 1)
            {
                yield return new WaitForSeconds(time);
                slider.value += lerp;
            }

            slider.value = 100;
        }
    }
}
