/*
 * Writes a decimal number string, or the current tick count for "datetime", as digits 0-9 then a-z
 * in the given base.
 */
using System;

namespace BelreraSystem.Common
{
    /// <summary>
    /// 数学扩展类
    /// </summary>
    public class MathExtend
    {
        /// <summary>
        /// 十进制数转换为指定进制的字符串（36进制：0-9 a-z）
        /// </summary>
        /// <param name="strNum">十进制数，"datetime" 表示当前时间</param>
        /// <param name="iJZ">进制（2～36）</param>
        /// <returns></returns>
        public static string NumToStrJZ(string strNum, int iJZ)
        {
            const string strDigits = "0123456789abcdefghijklmnopqrstuvwxyz";
            long lNum = strNum == "datetime" ? DateTime.Now.Ticks : Convert.ToInt64(strNum);
            string strRet = "";
            do
            {
                // Digits are prepended lowest first: 255 in base 16 gives 15 ('f'), then 15 ('f'),
                // so "ff"; the do-while yields "0" for zero.
                strRet = strDigits[(int)(lNum % iJZ)] + strRet;
                lNum = lNum / iJZ;
            }
            while (lNum > 0);
            return strRet;
        }
    }
}
