/*
 * Plain data for save files: a Memo holds the game state and the person's state and is written and
 * read whole as JSON by PersistenceManager, so the public field names are the keys in the files.
 * DateInGame stores the date parts as indexes into the config tables, and MemoSummaryItem
 * describes one slot in the save list.
 */
using System.Collections.Generic;

namespace AcientSoldier.Manager
{
    /// <summary>
    /// 回忆录（存档）：游戏信息和人物信息
    /// </summary>
    public class Memo
    {
        /// <summary>
        /// Both parts are saved and loaded together; EventManager reads and updates CEV, DON, DAT
        /// and EVR in the application part.
        /// </summary>
        public ApplicationInfo CurrentApplicationInfo;
        public PersonInfo CurrentPersonInfo;

        public class ApplicationInfo
        {
            public DateInGame DAT;
            public string DON;//白天或黑夜的语言id，"000012"是白天
            public string ISM;//是否在行军 "true"/"false"
            public string LDR;//将领
            public string ARM;//军队
            public string NAT;//国家
            public string CEV;//当前事件id
            public List<string> EVT;//经历过的事件id
            public List<string> EVR;//篝火旁的事件记录
        }

        /// <summary>
        /// 人物属性，名字与config中personValueList的key一致
        /// </summary>
        public class PersonInfo
        {
            public string ROL;//身份
            public string PAM;//军队
            public string POST;//兵种
            public string POS;//职位
            public string HRT;//伤病
            public int HP;
            public int STR;
            public int MRL;
            public int Gold;
            public int Silver;
            public int Copper;
            public List<string> OBJ;//携带的物品id
            public List<string> OJS;//同位置物品是否在用 "true"/"false"
        }
    }

    /// <summary>
    /// 游戏中的日期：countryName是语言id，其余是config中yearName、monthName、dayName的下标
    /// </summary>
    public class DateInGame
    {
        public string countryName;
        public string yearName;
        public string monthName;
        public string dayName;

        /// <summary>
        /// Default date: "000000" for the country and index "0" for year, month and day, the first
        /// entry of each table.
        /// </summary>
        public DateInGame() : this("000000", "0", "0", "0") { }

        /// <summary>
        /// The indexes are kept as strings; EventManager parses and rewrites them when a day
        /// passes.
        /// </summary>
        public DateInGame(string countryName, string yearName, string monthName, string dayName)
        {
            this.countryName = countryName;
            this.yearName = yearName;
            this.monthName = monthName;
            this.dayName = dayName;
        }
    }

    /// <summary>
    /// 回忆录摘要，id为"-1"的是空位；"000000"是空文本
    /// </summary>
    public class MemoSummaryItem
    {
        public DateInGame date;
        public string id;
        public string rol;
        public string army;
        public string post;
        public string position;

        /// <summary>
        /// The default summary is an empty slot: id "-1" and "000000" for every text field.
        /// </summary>
        public MemoSummaryItem() : this(new DateInGame(), "-1", "000000", "000000", "000000", "000000") { }

        public MemoSummaryItem(DateInGame date, string id, string rol, string army, string post, string position)
        {
            this.date = date;
            this.id = id;
            this.rol = rol;
            this.army = army;
            this.post = post;
            this.position = position;
        }
    }
}
