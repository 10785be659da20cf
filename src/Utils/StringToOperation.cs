/*
 * Reads and changes fields of the current person in the memo held by the given ValueManager,
 * looking each field up by name through reflection. An effect string is split at its first sign,
 * and the signed number after the sign is added to the field named before it.
 */
using AcientSoldier.Manager;
using System.Collections.Generic;
using System.Reflection;

namespace AcientSoldier.Utils
{
    /// <summary>
    /// 按名字读写人物属性，执行"NAME+N"、"NAME-N"形式的效果
    /// </summary>
    public class StringToOperation
    {
        private ValueManager valueManager = null;

        public StringToOperation(ValueManager valueManager)
        {
            this.valueManager = valueManager;
        }

        private FieldInfo getField(string name)
        {
            return typeof(Memo.PersonInfo).GetField(name);
        }

        /// <summary>
        /// 人物名为name的属性值的文本
        /// </summary>
        public string getStringPropertyValue(string name)
        {
            // An unknown name gives a null field, and this call then throws.
            return getField(name).GetValue(valueManager.curMemo.CurrentPersonInfo).ToString();
        }

        /// <summary>
        /// 逐条执行效果，如"Copper+50"给铜钱加50，"HP-3"给体力减3
        /// </summary>
        public void executeEffectStringList(List<string> effectStringList)
        {
            Memo.PersonInfo person = valueManager.curMemo.CurrentPersonInfo;
            foreach (string effect in effectStringList)
            {
                int signIndex = effect.IndexOfAny(new char[] { '+', '-' });
                // For "HP-3", signIndex is 2 and the name is "HP"; the sign stays with the number,
                // so int.Parse reads -3 and one addition covers both signs.
                FieldInfo field = getField(effect.Substring(0, signIndex));
                // The field must hold an int, or the cast throws.
                field.SetValue(person, (int)field.GetValue(person) + int.Parse(effect.Substring(signIndex)));
            }
        }
    }
}
