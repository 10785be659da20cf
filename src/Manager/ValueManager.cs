/*
 * Keeps one lazily made instance holding the running game's values: the scene shown, whether a new
 * game was begun, and the memo in play. A new game copies that memo from the config, and a load
 * takes the given memo as it is.
 */
using LitJson;

namespace AcientSoldier.Manager
{
    /// <summary>
    /// 游戏中的数值：当前场景、是否新游戏和正在进行的回忆录
    /// </summary>
    public class ValueManager
    {
        private static ValueManager instance = null;
        public static ValueManager Instance
        {
            get
            {
                if (instance == null) instance = new ValueManager();
                return instance;
            }
        }

        public int curScene = 0;//0 欢迎界面 1 游戏主界面
        public bool isNewGame = false;
        public Memo curMemo = null;

        /// <summary>
        /// 新游戏：从配置中的初始回忆录复制一份
        /// </summary>
        public void newGameInitGameValue()
        {
            // The JSON round trip builds a separate Memo, so playing never changes the config's
            // startMemo.
            curMemo = JsonMapper.ToObject<Memo>(PersistenceManager.Instance.configInfo["startMemo"].ToJson());
        }

        /// <summary>
        /// 读档：使用读出的回忆录
        /// </summary>
        public void loadGameSetGameValue(Memo specificMemo)
        {
            curMemo = specificMemo;
        }
    }
}
