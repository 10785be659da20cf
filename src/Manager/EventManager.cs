/*
 * Walks the story held in StreamingAssets/events.json: curEventId picks the current event,
 * curSelectedDecisionId the chosen decision, and all shown texts come from LanguageManager by id.
 * The caller reads the event, records it with recordEvent, moves on with getNextEvent and then
 * applies the new event's effects with executeEffect. Date, day or night and the event record live
 * in the current memo, and achievements in the config. All this state is shared through the one
 * lazily created instance.
 */
using AcientSoldier.Utils;
using LitJson;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace AcientSoldier.Manager
{
    /// <summary>
    /// 故事：当前事件、选择、记录、效果、昼夜和日期、成就
    /// 事件数据中下一事件为"end"时，故事结束，进入结束场景
    /// </summary>
    public class EventManager
    {
        private static EventManager instance = null;
        public static EventManager Instance
        {
            get
            {
                if (instance == null) instance = new EventManager();
                return instance;
            }
        }

        public string curEventId = null;
        public string curSelectedDecisionId = null;

        private const string dayId = "000012";
        private const string nightId = "000013";
        private const int adRewardSilver = 5;
        /// <summary>
        /// Read once, when Instance is first used; if the file is missing, ReadAllText throws
        /// during construction.
        /// </summary>
        private JsonData storyData = JsonMapper.ToObject(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "events.json")));

        /// <summary>
        /// These getters look up the current ids on every use, so they follow changes to curEventId
        /// and curSelectedDecisionId; curDecision needs a decision to have been chosen.
        /// </summary>
        private JsonData curEvent { get { return storyData["event"][curEventId]; } }
        private JsonData curDecision { get { return storyData["decision"][curSelectedDecisionId]; } }
        private Memo curMemo { get { return ValueManager.Instance.curMemo; } }

        private string getText(JsonData id)
        {
            return LanguageManager.Instance.getAString(id.ToString());
        }

        /// <summary>
        /// 从回忆录中取当前事件：新游戏是第一个事件，读档是存档时的事件
        /// </summary>
        public void initEvent()
        {
            curEventId = curMemo.CurrentApplicationInfo.CEV;
        }

        /// <summary>
        /// 存档前把当前事件放入回忆录
        /// </summary>
        public void preserveEvent()
        {
            curMemo.CurrentApplicationInfo.CEV = curEventId;
        }

        public string getEventTitle()
        {
            return getText(curEvent["title"]);
        }

        public string getEventDescription()
        {
            return getText(curEvent["description"]);
        }

        public bool isHasDecision()
        {
            // An event with an empty "decision" array shows a single button instead of a decision
            // list.
            return curEvent["decision"].Count > 0;
        }

        public List<string> getDecisionIdList()
        {
            return PersistenceManager.getStringList(curEvent["decision"]);
        }

        public List<string> getDecisionNameList()
        {
            List<string> names = new List<string>();
            foreach (string decisionId in getDecisionIdList())
            {
                names.Add(getText(storyData["decision"][decisionId]["name"]));
            }
            return names;
        }

        /// <summary>
        /// 没有选择的事件唯一按钮的文本
        /// </summary>
        public string getEventNoneDeciButtonDescri()
        {
            return getText(curEvent["button"]);
        }

        /// <summary>
        /// 把当前事件和所做的选择（或继续）记入篝火记录
        /// </summary>
        public void recordEvent()
        {
            // Must run before getNextEvent, since the title and the choice are read from the
            // current event and decision; an entry reads as the title text, " - ", then the choice
            // text.
            string choice = isHasDecision() ? getText(curDecision["name"]) : getEventNoneDeciButtonDescri();
            curMemo.CurrentApplicationInfo.EVR.Add(getEventTitle() + " - " + choice);
        }

        /// <summary>
        /// 进入下一事件：有选择时是所选的下一事件，否则是事件自己的下一事件
        /// </summary>
        public void getNextEvent()
        {
            // curDecision is read only when the event has decisions, so curSelectedDecisionId must
            // be set by then.
            string nextId = isHasDecision() ? curDecision["next"].ToString() : curEvent["next"].ToString();
            if (nextId == "end")
            {
                // curEventId stays on the last event; the end scene loads asynchronously.
                SceneManager.LoadSceneAsync("end");
                return;
            }
            curEventId = nextId;
        }

        /// <summary>
        /// 刚做的选择是否有过程
        /// </summary>
        public bool isHasProcess()
        {
            // An empty "process" string means the decision has no process.
            return curDecision["process"].ToString() != "";
        }

        public string getProcessDescription()
        {
            return getText(curDecision["process"]);
        }

        /// <summary>
        /// 执行新事件的效果
        /// </summary>
        public void executeEffect()
        {
            // Reads curEvent at call time, so calling it after getNextEvent applies the new
            // event's effects.
            new StringToOperation(ValueManager.Instance).executeEffectStringList(PersistenceManager.getStringList(curEvent["effect"]));
        }

        /// <summary>
        /// 白天变黑夜，黑夜变第二天白天；日满进月，月满进年，按config中日、月、年表的长度
        /// </summary>
        public void computeDayOrNightAndComputeDate()
        {
            Memo.ApplicationInfo applicationInfo = curMemo.CurrentApplicationInfo;
            // Day only turns to night; the date moves on when night, or any other value, turns to
            // day.
            if (applicationInfo.DON == dayId)
            {
                applicationInfo.DON = nightId;
                return;
            }
            applicationInfo.DON = dayId;
            JsonData configInfo = PersistenceManager.Instance.configInfo;
            DateInGame date = applicationInfo.DAT;
            // Example with 30 day names, 12 month names and 5 year names: day 29, month 11, year 0
            // give day 30, month 11+30/30=12, year 0+12/12=1, stored as 0, 0 and 1; after the last
            // year name the year wraps to 0.
            int day = int.Parse(date.dayName) + 1;
            int month = int.Parse(date.monthName) + day / configInfo["dayName"].Count;
            int year = int.Parse(date.yearName) + month / configInfo["monthName"].Count;
            date.dayName = (day % configInfo["dayName"].Count).ToString();
            date.monthName = (month % configInfo["monthName"].Count).ToString();
            date.yearName = (year % configInfo["yearName"].Count).ToString();
        }

        /// <summary>
        /// 当前事件获得的成就只解锁一次，返回成就名文本；没有则返回"null"
        /// </summary>
        public string judgeAchievement()
        {
            PersistenceManager persistenceManager = PersistenceManager.Instance;
            JsonData achievements = persistenceManager.configInfo["achievement"];
            for (int i = 0; i < achievements.Count; i++)
            {
                // trigger is kept as the string "false" or "true", so each achievement fires once;
                // the change is written back to the config file before returning.
                if (achievements[i]["event"].ToString() == curEventId && achievements[i]["trigger"].ToString() == "false")
                {
                    achievements[i]["trigger"] = "true";
                    persistenceManager.updateConfig();
                    // The achievement's id is looked up in the object table to get its name id.
                    return getText(persistenceManager.getObjectNameId(achievements[i]["id"].ToString()));
                }
            }
            // The literal string "null", not a null reference.
            return "null";
        }

        /// <summary>
        /// 广告奖励：给人物银钱，返回提示中显示的数量文本
        /// </summary>
        public string getAdReward()
        {
            // The reward goes through the same effect parser as events, as the string "Silver+5".
            new StringToOperation(ValueManager.Instance).executeEffectStringList(new List<string> { "Silver+" + adRewardSilver });
            return adRewardSilver + LanguageManager.Instance.getAString("000039");
        }
    }
}
