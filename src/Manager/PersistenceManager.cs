/*
 * Keeps the config in memory as one JsonData, shared by reference with LanguageManager and
 * EventManager, and writes it back whenever updateConfig is called. Memos are stored one file per
 * slot id in the player's data folder and are written and read whole. The object getters read
 * fields of the config's "object" table by id, and getStringList turns JSON arrays into string
 * lists for the other managers.
 */
using LitJson;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace AcientSoldier.Manager
{
    /// <summary>
    /// 持久化：玩家数据目录中的配置文件（首次启动时从游戏自带的配置复制）和每个存档位一个的回忆录文件
    /// </summary>
    public class PersistenceManager
    {
        private static PersistenceManager instance = null;
        public static PersistenceManager Instance
        {
            get
            {
                if (instance == null) instance = new PersistenceManager();
                return instance;
            }
        }

        public JsonData configInfo = null;
        /// <summary>
        /// The player's copy, which changes over time; the shipped copy in StreamingAssets is read
        /// only when this file is missing.
        /// </summary>
        private string configPath = Path.Combine(Application.persistentDataPath, "config.json");

        private PersistenceManager()
        {
            // Copies only on first run; later runs read the saved copy, so language and
            // achievement changes carry over.
            if (!File.Exists(configPath))
            {
                Directory.CreateDirectory(Application.persistentDataPath);
                File.Copy(Path.Combine(Application.streamingAssetsPath, "config.json"), configPath);
            }
            configInfo = JsonMapper.ToObject(File.ReadAllText(configPath));
        }

        /// <summary>
        /// 把配置写回文件
        /// </summary>
        public void updateConfig()
        {
            // Serializes the whole config over the file; callers change configInfo first and then
            // call this.
            File.WriteAllText(configPath, configInfo.ToJson());
        }

        private string getMemoPath(string id)
        {
            // Slot "3" maps to memo3.json.
            return Path.Combine(Application.persistentDataPath, "memo" + id + ".json");
        }

        public void saveMemo(string id, Memo specificMemo)
        {
            File.WriteAllText(getMemoPath(id), JsonMapper.ToJson(specificMemo));
        }

        public void coverMemo(string id, Memo specificMemo)
        {
            // Writes exactly as saveMemo does, replacing any file already in the slot.
            saveMemo(id, specificMemo);
        }

        public Memo loadMemo(string id)
        {
            // The slot's file must exist, or reading it throws.
            return JsonMapper.ToObject<Memo>(File.ReadAllText(getMemoPath(id)));
        }

        public void deleteMemo(string id)
        {
            // File.Delete does nothing when the file is already gone.
            File.Delete(getMemoPath(id));
        }

        /// <summary>
        /// 十个存档位的摘要
        /// </summary>
        public List<Dictionary<string, string>> getMemoSummary()
        {
            // The summary is built by the end scene's UIModel, not here.
            return new End.UIModel().getMemoSummary();
        }

        /// <summary>
        /// 以下 按id查物品表（成就也在其中）
        /// </summary>
        private JsonData getObject(string objectId)
        {
            return configInfo["object"][objectId];
        }

        public string getObjectNameId(string objectId)
        {
            return getObject(objectId)["name"].ToString();
        }

        public string getObjectDescrId(string objectId)
        {
            return getObject(objectId)["descr"].ToString();
        }

        public List<string> getObjectEffectList(string objectId)
        {
            return getStringList(getObject(objectId)["effect"]);
        }

        public List<string> getObjectPrice(string objectId)
        {
            return getStringList(getObject(objectId)["price"]);
        }

        public List<string> getObjectExclude(string objectId)
        {
            return getStringList(getObject(objectId)["exclude"]);
        }

        public bool getObjectWearable(string objectId)
        {
            // The flag is stored as text and parsed, so "true" and "false" in any letter case are
            // accepted.
            return bool.Parse(getObject(objectId)["wearable"].ToString());
        }

        public bool getObjectSaleable(string objectId)
        {
            return bool.Parse(getObject(objectId)["saleable"].ToString());
        }

        public string getObjectType(string objectId)
        {
            return getObject(objectId)["type"].ToString();
        }

        /// <summary>
        /// 每次都返回新的列表，调用者可以修改
        /// </summary>
        public static List<string> getStringList(JsonData array)
        {
            List<string> list = new List<string>();
            for (int i = 0; i < array.Count; i++)
            {
                // Each element becomes text through ToString, so numbers come back as their
                // digits.
                list.Add(array[i].ToString());
            }
            return list;
        }
    }
}
