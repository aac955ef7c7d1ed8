/*
 * Does base-10 arithmetic on non-negative magnitudes stored as digit strings, which lets Num go
 * beyond built-in number ranges. Add, Subtract and Multiply walk the digits from the right,
 * keeping carries or borrows in a per-position int array, and prepend each finished digit to a
 * StringBuilder. Comparison ranks by length before digits, so inputs must have no leading zeros.
 * Signs are handled by Num; the remaining extensions build Num values or format them for display.
 */
using System.Text;
using UnityEngine;

/// <summary>
/// 无限加法工具类
/// </summary>
public static class NumExpand
{
    /// <summary>
    /// 字符串数字相加
    /// </summary>
    /// <param name="strNum1"></param>
    /// <param name="strNum2"></param>
    /// <returns></returns>
    public static string Add(this string strNum1, string strNum2)
    {
        int maxLength = (strNum1.Length > strNum2.Length) ? strNum1.Length : strNum2.Length;

        // Left-pads the shorter operand with zeros so equal indexes hold digits of equal weight;
        // for example, "95" + "7" becomes "95" + "07".
        if (strNum1.Length > strNum2.Length)
        {
            StringBuilder temp = new StringBuilder(5);

            temp.Append(strNum2);
            for (int i = 0; i < (strNum1.Length - strNum2.Length); i++)
            {
                temp.Insert(0, '0');
            }
            strNum2 = temp.ToString();
        }
        else
        {
            StringBuilder temp = new StringBuilder(5);

            temp.Append(strNum1);
            for (int i = 0; i < (strNum2.Length - strNum1.Length); i++)
            {
                temp.Insert(0, '0');
            }
            strNum1 = temp.ToString();
        }

        int[] pos = new int[maxLength];

        for (int i = 0; i < maxLength; ++i)
        {
            pos[i] = 0;
        }

        StringBuilder strResult = new StringBuilder(5);

        for (int i = maxLength - 1; i >= 0; --i)
        {
            pos[i] += int.Parse(strNum1[i].ToString()) + int.Parse(strNum2[i].ToString());

            // pos[i] may already hold the carry from the right. Index 0 passes no carry on, so its
            // whole sum is inserted as text. For example, "95" + "07": 5 + 7 = 12 gives digit 2
            // and carry 1, then 9 + 0 + 1 = 10, so the result is "102".
            if (pos[i] >= 10 && i >= 1)
            {
                pos[i - 1] += pos[i] / 10;
                pos[i] = pos[i] % 10;
            }

            strResult.Insert(0, pos[i]);
        }

        return strResult.ToString();
    }

    /// <summary>
    /// 字符串数字想减
    /// </summary>
    /// <param name="num1"></param>
    /// <param name="num2"></param>
    /// <returns></returns>
    public static string Subtract(this string num1, string num2)
    {
        // Orders the operands so fnum1 ≥ fnum2, which makes the result the absolute difference in
        // any argument order. For example, Subtract("3","8") gives "5", and Num decides the sign.
        string fnum1 = NumExpand.Compare(num1, num2) ? num1 : num2;
        string fnum2 = NumExpand.Compare(num1, num2) ? num2 : num1;


        int length = fnum1.Length;

        StringBuilder temp = new StringBuilder(5);

        temp.Append(fnum2);
        for (int i = 0; i < (fnum1.Length - fnum2.Length); i++)
        {
            temp.Insert(0, '0');
        }

        fnum2 = temp.ToString();

        int[] pos = new int[length];

        for (int i = 0; i < length; ++i)
        {
            pos[i] = 0;
        }

        StringBuilder strResult = new StringBuilder(5);

        for (int i = length - 1; i >= 0; --i)
        {
            pos[i] += (int.Parse(fnum1[i].ToString()) - int.Parse(fnum2[i].ToString()));

            // Borrows from the next position left; index 0 needs no borrow because fnum1 ≥ fnum2.
            // For example, "100" - "001": the last 0 - 1 borrows to give 9, the middle digit
            // becomes -1 and borrows to give 9, and the top digit becomes 0, so the result is
            // "099".
            if (pos[i] < 0 && i >= 1)
            {
                pos[i - 1]--;
                pos[i] = 10 + pos[i];
            }

            strResult.Insert(0, pos[i]);
        }

        StringBuilder result = new StringBuilder(5);
        // Drops the leading zeros the loop leaves, so "099" becomes "99"; an all-zero result
        // becomes "0" below.
        bool flag = true;
        for (int i = 0; i < strResult.Length; i++)
        {
            if (strResult[i] != '0')
                flag = false;
            if (!flag)
                result.Append(strResult[i]);
        }

        if (result.Length == 0)
            result.Append("0");

        return result.ToString();
    }

    /// <summary>
    /// Strips leading zeros and returns "0" for an empty or all-zero string; a string whose first
    /// character is not '0' comes back unchanged.
    /// </summary>
    private static string removeFrontZero(string number)
    {
        StringBuilder numberStr = new StringBuilder(5);
        if (number.Length == 0)
        {
            return "0";
        }

        if (number[0] != '0')
        {
            return number;
        }

        bool flag = true;
        for (int i = 0; i < number.Length; i++)
        {
            if (number[i] != '0')
                flag = false;
            if (!flag)
                numberStr.Append(number[i]);
        }

        if (numberStr.Length == 0)
            numberStr.Append("0");
        return numberStr.ToString();
    }

    /// <summary>
    /// 字符串数字相比较
    /// </summary>
    /// <param name="strNum1"></param>
    /// <param name="strNum2"></param>
    /// <returns></returns>
    public static bool Compare(this string strNum1, string strNum2)
    {
        // Length decides first, which is only valid without leading zeros. Equal strings return
        // true, so this is ≥. CompareGreater below is strict >.
        if (strNum1.Length > strNum2.Length)
        {
            return true;
        }
        else if (strNum1.Length < strNum2.Length)
        {
            return false;
        }
        else
        {
            for (int i = 0; i < strNum1.Length; i++)
            {
                if (strNum1[i] != strNum2[i])
                {
                    return int.Parse(strNum1[i].ToString()) >= int.Parse(strNum2[i].ToString()) ? true : false;
                }
            }
            return true;
        }
    }

    public static bool CompareGreater(this string strNum1, string strNum2)
    {
        if (strNum1.Length > strNum2.Length)
        {
            return true;
        }

        else if (strNum1.Length < strNum2.Length)
        {
            return false;
        }
        else
        {
            for (int i = 0; i < strNum1.Length; i++)
            {
                if (strNum1[i] != strNum2[i])
                {
                    return int.Parse(strNum1[i].ToString()) > int.Parse(strNum2[i].ToString()) ? true : false;
                }
            }

            return false;
        }
    }
    /// <summary>
    /// 乘法*
    /// </summary>
    /// <param name="strNum1"></param>
    /// <param name="num"></param>
    /// <returns></returns>
    public static string Multiply(this string strNum1, int num)
    {
        int length = strNum1.Length;

        int[] pos = new int[length];

        for (int i = 0; i < length; ++i)
        {
            pos[i] = 0;
        }

        StringBuilder strResult = new StringBuilder(5);

        for (int i = length - 1; i >= 0; --i)
        {
            // Each digit is multiplied by the whole num, so a carry can exceed 9 and index 0 is
            // inserted at full value. For example, "25" * 4: 20 gives digit 0 and carry 2, then 8
            // + 2 = 10, so the result is "100". A zero product such as "000" becomes "0".
            pos[i] += int.Parse(strNum1[i].ToString()) * num;

            if (pos[i] >= 10 && i >= 1)
            {
                pos[i - 1] += pos[i] / 10;
                pos[i] = pos[i] % 10;
            }

            strResult.Insert(0, pos[i]);
        }

        return removeFrontZero(strResult.ToString());
    }

    /// <summary>
    /// 除法 int
    /// </summary>
    /// <param name="strNum1"></param>
    /// <param name="num"></param>
    /// <returns></returns>
    public static string Divide(this string strNum1, int num)
    {

        // This only logs a warning, and the division still runs.
        if (num % 10 != 0)
        {
            Debug.LogWarning("除数不是10的n次方");
        }

        // A zero divisor gives "0" instead of an exception.
        if (strNum1 == "0" || num == 0)
        {
            return "0";
        }

        // power counts how many times num can be divided by 10 while it is at least 10, and that
        // many trailing digits are cut. For example, "12345" with 100 gives "123", and 250 also
        // gives power 2. A num below 10 gives power 0 and returns strNum1 unchanged.
        int power = 0;
        while (num >= 10)
        {
            num = num / 10;
            power = power + 1;
        }

        if (strNum1.Length <= power)
        {
            return "0";
        }
        return removeFrontZero(strNum1.Substring(0, strNum1.Length - power));
    }

    public static float DivideToFloat(this string strNum1, string strNum2)
    {
        // If either operand is "0" the result is 0, which includes a zero divisor.
        if (strNum1 == "0" || strNum2 == "0")
        {
            return 0f;
        }

        // A length gap of 15 or more gives a fixed result: 1 when strNum1 is longer, 0 when
        // strNum2 is longer.
        if (strNum1.Length - strNum2.Length >= 15)
        {
            return 1f;
        }

        if (strNum1.Length - strNum2.Length <= -15)
        {
            return 0f;
        }


        // When both operands are long, each is cut to leading digits that fit a float while the
        // length gap is kept: the shorter to 3 digits, the longer to 3 plus the gap. For example,
        // "123456" / "1000" becomes 12345 / 100 = 123.45.
        if (strNum2.Length > 3 && strNum1.Length > 3)
        {
            float num1, num2;
            if (strNum1.Length > strNum2.Length)
            {
                num2 = float.Parse(strNum2.Substring(0, 3));
                num1 = float.Parse(strNum1.Substring(0, 3 + strNum1.Length - strNum2.Length));
            }
            else
            {
                num1 = float.Parse(strNum1.Substring(0, 3));
                num2 = float.Parse(strNum2.Substring(0, 3 + strNum2.Length - strNum1.Length));

            }

            return num1 / num2;
        }
        else
        {
            // Short operands are parsed whole, so "3" / "2" gives 1.5.
            return float.Parse(strNum1) / float.Parse(strNum2);
        }
    }

    /// <summary>
    /// 转化成字符串显示
    /// </summary>
    /// <param name="num1"></param>
    /// <returns></returns>
    public static string getString(this string strNum1)
    {

        int index;
        string number;
        if (strNum1.Length > 3)
        {
            // index counts the three-digit groups after the leading group and selects the unit
            // suffix: 4 to 6 digits give 1, and 7 to 9 digits give 2.
            index = strNum1.Length % 3 == 0 ? strNum1.Length / 3 - 1 : strNum1.Length / 3;

            double d;
            // Takes the leading group plus the next three digits and divides by 1000. For example,
            // "123456" gives 123.456 and "1234567" gives 1.234.
            if (strNum1.Length % 3 == 0)
            {
                d = double.Parse(strNum1.Substring(0, 6)) / 1000;
            }
            else
            {
                d = double.Parse(strNum1.Substring(0, strNum1.Length % 3 + 3)) / 1000;

            }

            // Rounds to two decimals and prints without trailing zeros, so "123456" shows "123.46"
            // and "1000" shows "1".
            number = System.Math.Round(d, 2) + "";

        }
        else
        {
            index = 0;
            number = strNum1;
        }

        // BIGINT_UNITS needs an entry for every group count that can occur. Three digits or fewer
        // use entry 0.
        return number + GameConst.BIGINT_UNITS[index];
    }

    /// <summary>
    /// 获得相反数
    /// </summary>
    /// <param name="num1"></param>
    /// <returns></returns>
    public static Num GetOpposite(this Num num1)
    {
        return new Num(num1.value, !num1.isP);
    }

    public static Num ToNum(this string num1, bool isP = true)
    {
        return new Num(num1, isP);
    }

    public static Num ToNum(this int num1)
    {
        if (num1 >= 0)
        {
            return new Num(num1.ToString(), true);
        }
        else
        {
            return new Num(Mathf.Abs(num1).ToString(), false);
        }

    }

    public static string GetString(this Num num1)
    {
        // Produces the same text as Num.ToString.
        return (num1.isP ? "" : "-") + getString(num1.value);
    }


}
