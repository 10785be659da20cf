/*
 * Loads one language file from StreamingAssets/Language, named by the config's languageList entry
 * at the config's language index, and looks texts up in it by id. It shares the config object held
 * by PersistenceManager, so setLanguage changes that object, saves it and reloads the texts.
 */
using LitJson;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace AcientSoldier.Manager
{
    /// <summary>
    /// 多语言：当前语言的文本，语言的选择保存在配置中
    /// </summary>
    public class LanguageManager
    {
        private static LanguageManager instance = null;
        public static LanguageManager Instance
        {
            get
            {
                if (instance == null) instance = new LanguageManager();
                return instance;
            }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so configInfo is already set when
        /// loadLanguage reads it.
        /// </summary>
        private JsonData configInfo = PersistenceManager.Instance.configInfo;
        private JsonData languageTexts = null;

        private LanguageManager()
        {
            loadLanguage();
        }

        private void loadLanguage()
        {
            // Example: languageList ["en", "zh"] with language 1 reads Language/zh.json.
            string fileName = getLanguageNameList()[getCurrentLanguageIndex()] + ".json";
            languageTexts = JsonMapper.ToObject(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "Language", fileName)));
        }

        /// <summary>
        /// 获取id对应的当前语言文本
        /// </summary>
        public string getAString(string id)
        {
            // Reads whichever texts are loaded now, so after setLanguage it returns the new
            // language.
            return languageTexts[id].ToString();
        }

        /// <summary>
        /// 以下 获取config中年、月、日表第index项的文本
        /// </summary>
        public string getYearName(string index)
        {
            // index is the stored string, such as "3", which picks the fourth entry of yearName;
            // that entry's value is a text id.
            return getAString(configInfo["yearName"][int.Parse(index)].ToString());
        }

        public string getMonthName(string index)
        {
            return getAString(configInfo["monthName"][int.Parse(index)].ToString());
        }

        public string getDayName(string index)
        {
            return getAString(configInfo["dayName"][int.Parse(index)].ToString());
        }

        /// <summary>
        /// 语言名列表，顺序与下拉框一致
        /// </summary>
        public List<string> getLanguageNameList()
        {
            return PersistenceManager.getStringList(configInfo["languageList"]);
        }

        public int getCurrentLanguageIndex()
        {
            // The config keeps the index as a JSON integer.
            return (int)configInfo["language"];
        }

        /// <summary>
        /// 切换语言并保存到配置
        /// </summary>
        public void setLanguage(int index)
        {
            configInfo["language"] = index;
            PersistenceManager.Instance.updateConfig();
            loadLanguage();
        }
    }
}
