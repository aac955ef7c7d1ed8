/*
 * Holds a signed integer of any size as a base-10 digit string (value) plus a sign flag (isP). Its
 * operators settle the sign here and pass the digit work to NumExpand. Arithmetic operators build
 * a new Num and leave their operands unchanged. Overloads that take a string treat it as a
 * non-negative magnitude without leading zeros. Int overloads split the int into its absolute
 * value and its sign. The implicit string conversions go through JSON and serve saving and
 * loading, while ToString gives the shortened display text.
 */
using Newtonsoft.Json;
using UnityEngine;

[System.Serializable]
public class Num
{
    /// <summary>
    /// Holds the magnitude only, as digits with no sign and no leading zeros, with zero written as
    /// "0". NumExpand ranks strings by length first, so "012" would count as larger than "99".
    /// </summary>
    public string value;
    /// <summary>
    /// Sign flag: true reads the value as non-negative, false as negative.
    /// </summary>
    public bool isP;

    public Num()
    {
        value = "0";
        isP = true;
    }

    /// <summary>
    /// Assigning a Num to a string gives its JSON text, such as {"value":"12","isP":true}, not the
    /// digits; use ToString or GetString for display.
    /// </summary>
    public static implicit operator string(Num num)
    {
        return JsonConvert.SerializeObject(num);
    }
    /// <summary>
    /// The string must be JSON in that object form, so Num n = "12" does not build the number 12;
    /// use ToNum or a constructor for digit strings.
    /// </summary>
    public static implicit operator Num(string str)
    {
        return JsonConvert.DeserializeObject<Num>(str);
    }

    public Num(string value = "0", bool isP = true)
    {
        this.value = value;
        this.isP = isP;
    }

    public Num(int value)
    {
        // Splits the int into magnitude and sign. For example, -7 gives "7" with isP false, and 0
        // gives a positive "0".
        this.value = Mathf.Abs(value).ToString();
        this.isP = value >= 0 ? true : false;
    }

    public override bool Equals(object o)
    {
        // o has to be a Num, because any other type makes the cast throw. Zero with isP false is
        // unequal to a positive "0", because the flag is compared as stored.
        Num temp = (Num)o;
        return this.value == temp.value && this.isP == temp.isP;
    }
    public override int GetHashCode()
    {
        return ((this.isP ? "" : "-") + value).GetHashCode();
    }



    /// <summary>
    /// 获得相反数
    /// </summary>
    /// <returns></returns>
    public Num GetUnm()
    {
        return new Num(value, !isP);
    }

    public static Num operator +(Num num1, Num num2)
    {
        Num result = new Num();

        // Same signs: add the magnitudes. Different signs: subtract and take the larger
        // magnitude's sign. For example, 5 + (-8) = -3. With equal magnitudes the result is a
        // positive "0", so -5 + 5 equals 0.
        if (num1.isP == num2.isP)
        {
            result.value = NumExpand.Add(num1.value, num2.value);
            result.isP = num1.isP;
        }
        else
        {
            result.value = NumExpand.Subtract(num1.value, num2.value);
            // Ties go to the positive operand because the test is ≥ when num1 is positive and
            // strict > when num1 is negative.
            if (num1.isP ? NumExpand.Compare(num1.value, num2.value) : NumExpand.CompareGreater(num1.value, num2.value))
            {
                result.isP = num1.isP;
            }
            else
            {
                result.isP = num2.isP;
            }
        }

        return result;
    }

    public static Num operator +(Num num1, string num2)
    {
        Num result = new Num();

        // num2 is treated as a non-negative magnitude. For example, -3 + "8": Subtract gives 5 and
        // the result is positive.
        if (num1.isP ? NumExpand.Compare(num1.value, num2) : NumExpand.CompareGreater(num1.value, num2))
        {
            result.isP = num1.isP;
            if (num1.isP)
                result.value = NumExpand.Add(num1.value, num2);
            else
                result.value = NumExpand.Subtract(num1.value, num2);
        }
        else
        {
            // Reached when num2 is at least num1's magnitude (strictly larger if num1 is
            // positive), so the sum is non-negative. Add and Subtract give the same value in
            // either argument order.
            result.isP = true;
            if (num1.isP)
                result.value = NumExpand.Add(num2, num1.value);
            else
                result.value = NumExpand.Subtract(num2, num1.value);
        }
        return result;
    }

    public static Num operator -(Num num1, string num2)
    {
        Num result = new Num();

        // When |num1| ≥ num2 the result keeps num1's sign. For example, -5 - "3" adds the
        // magnitudes to give -8.
        if (NumExpand.Compare(num1.value, num2))
        {
            if (num1.isP)
            {
                result.value = NumExpand.Subtract(num1.value, num2);
                result.isP = true;
            }
            else
            {
                result.value = NumExpand.Add(num1.value, num2);
                result.isP = false;
            }
        }
        else
        {
            // num2 exceeds |num1|, so the result is negative either way. For example, 3 - "8"
            // gives -5 through Subtract, and -3 - "8" gives -11 through Add.
            result.isP = false;
            if (num1.isP)
                result.value = NumExpand.Subtract(num1.value, num2);
            else
                result.value = NumExpand.Add(num1.value, num2);
        }
        return result;
    }

    public static Num operator -(Num num1, Num num2)
    {
        Num result = new Num();

        // With the same signs, subtract the magnitudes and take the sign from the larger one. For
        // example, 3 - 8: Subtract gives "5" and Compare("3","8") is false, so the result is -5.
        // Different signs add the magnitudes under num1's sign, so -5 - 3 = -8.
        if (num1.isP == num2.isP)
        {
            result.value = NumExpand.Subtract(num1.value, num2.value);

            if (num1.isP ? NumExpand.Compare(num1.value, num2.value) : NumExpand.CompareGreater(num1.value, num2.value))
            {
                result.isP = num1.isP;
            }
            else
            {
                result.isP = !num1.isP;
            }
        }
        else
        {
            result.value = NumExpand.Add(num1.value, num2.value);
            result.isP = num1.isP;
        }

        return result;
    }

    public static Num operator *(Num num1, int num2)
    {
        Num result = new Num();

        result.value = NumExpand.Multiply(num1.value, num2);
        result.isP = num1.isP;

        return result;
    }

    public static Num operator *(Num num1, float num2)
    {
        Num result = new Num();
        // The factor is rounded to two decimals, scaled by 100 to an int and multiplied in, and
        // dividing by 100 then drops the last two digits. For example, 250 * 1.5f gives "37500"
        // and then "375", while 7 * 0.5f gives "350" and then "3".
        result.value = NumExpand.Multiply(num1.value, (int)(System.Math.Round(num2, 2) * 100));
        result.isP = num1.isP;

        result = result / 100;
        return result;
    }

    public static Num operator /(Num num1, int num2)
    {
        Num result = new Num();

        // Divide works in powers of ten and truncates, so 12345 / 100 gives 123 with num1's sign.
        result.value = NumExpand.Divide(num1.value, num2);
        result.isP = num1.isP;
        return result;
    }

    public static float operator /(Num num1, Num num2)
    {
        // Returns an approximate ratio of the magnitudes and ignores both signs, so -6 / 3 gives
        // 2.
        return NumExpand.DivideToFloat(num1.value, num2.value);
    }

    public static Num operator /(Num num1, string num2)
    {
        Num result = new Num();

        // value receives the float's text, so 3 / "2" stores "1.5".
        result.value = NumExpand.DivideToFloat(num1.value, num2).ToString();
        result.isP = num1.isP;

        return result;
    }

    public static bool operator >(Num num1, Num num2)
    {
        // With different signs, the positive operand is larger. With the same sign, the magnitudes
        // are compared, reversed for negatives: -3 > -5 because CompareGreater("5","3") is true.
        if (num1.isP != num2.isP)
        {
            return num1.isP;
        }
        else
        {
            if (num1.isP)
            {
                return NumExpand.CompareGreater(num1.value, num2.value);
            }
            else
            {
                return NumExpand.CompareGreater(num2.value, num1.value);
            }
        }
    }

    public static bool operator >(Num num1, string num2)
    {
        if (!num1.isP)
        {
            return false;
        }
        else
        {
            return NumExpand.CompareGreater(num1.value, num2);
        }
    }

    public static bool operator >(Num num1, int num2)
    {
        // Here num2 == 0 falls on the non-positive side, so a positive num1 takes this branch and
        // the zero check keeps 0 > 0 false. A negative num1 against 0 takes the other branch,
        // where CompareGreater("0", value) is false.
        if (num1.isP != num2 > 0)
        {
            if (num1.value == "0" && num2 == 0)
            {
                return false;
            }
            return num1.isP;
        }
        else
        {
            if (num1.isP)
            {
                return NumExpand.CompareGreater(num1.value, Mathf.Abs(num2).ToString());
            }
            else
            {
                return NumExpand.CompareGreater(Mathf.Abs(num2).ToString(), num1.value);

            }
        }
    }

    public static bool operator <(Num num1, Num num2)
    {
        if (num1.isP != num2.isP)
        {
            return num2.isP;
        }
        else
        {
            if (num1.isP)
            {
                return NumExpand.CompareGreater(num2.value, num1.value);
            }
            else
            {
                return NumExpand.CompareGreater(num1.value, num2.value);

            }
        }
    }

    public static bool operator <(Num num1, string num2)
    {
        if (!num1.isP)
        {
            return true;
        }
        else
        {
            return NumExpand.CompareGreater(num2, num1.value);
        }
    }

    public static bool operator <(Num num1, int num2)
    {
        // The int is split the same way as in the int > operator. 0 < 0 is false through the zero
        // check, and -4 < 0 reaches CompareGreater("4","0"), which is true.
        if (num1.isP != num2 > 0)
        {
            if (num1.value == "0" && num2 == 0)
            {
                return false;
            }
            return num2 > 0;
        }
        else
        {
            if (num1.isP)
            {
                return NumExpand.CompareGreater(Mathf.Abs(num2).ToString(), num1.value);
            }
            else
            {
                return NumExpand.CompareGreater(num1.value, Mathf.Abs(num2).ToString());

            }
        }
    }

    public static bool operator >=(Num num1, Num num2)
    {
        if (num1.isP != num2.isP)
        {
            return num1.isP;
        }
        else
        {
            if (num1.isP)
            {
                // Compare means ≥ on magnitudes, whereas CompareGreater is strict.
                return NumExpand.Compare(num1.value, num2.value);
            }
            else
            {
                return NumExpand.Compare(num2.value, num1.value);
            }
        }

    }

    public static bool operator <=(Num num1, Num num2)
    {
        if (num1.isP != num2.isP)
        {
            return num2.isP;
        }
        else
        {
            if (num1.isP)
            {
                return NumExpand.Compare(num2.value, num1.value);
            }
            else
            {
                return NumExpand.Compare(num1.value, num2.value);
            }
        }

    }

    public static bool operator >=(Num num1, string num2)
    {
        if (!num1.isP)
        {
            return false;
        }
        else
        {
            return NumExpand.Compare(num1.value, num2);
        }
    }

    public static bool operator <=(Num num1, string num2)
    {
        if (!num1.isP)
        {
            return true;
        }
        else
        {
            return NumExpand.Compare(num2, num1.value);
        }
    }

    public static bool operator >=(Num num1, int num2)
    {
        // Here the int splits at num2 >= 0, so zero joins positive num1 and Compare's ≥ covers 0
        // >= 0. On a sign mismatch the result is true only when num2 is negative.
        if (num1.isP != num2 >= 0)
        {
            return num2 < 0;
        }
        else
        {
            if (num1.isP)
            {
                return NumExpand.Compare(num1.value, Mathf.Abs(num2).ToString());
            }
            else
            {
                return NumExpand.Compare(Mathf.Abs(num2).ToString(), num1.value);

            }
        }
    }

    public static bool operator <=(Num num1, int num2)
    {
        if (num1.isP != num2 >= 0)
        {
            return num2 >= 0;
        }
        else
        {
            if (num1.isP)
            {
                return NumExpand.Compare(Mathf.Abs(num2).ToString(), num1.value);
            }
            else
            {
                return NumExpand.Compare(num1.value, Mathf.Abs(num2).ToString());

            }
        }
    }

    public static bool operator ==(Num num1, Num num2)
    {
        // Compares the stored text, so a value with leading zeros, or a zero with isP false, does
        // not match.
        return num1.value == num2.value && num1.isP == num2.isP;
    }

    public static bool operator ==(Num num1, string num2)
    {
        return num1.value == num2 && num1.isP == true;
    }

    public static bool operator ==(Num num1, int num2)
    {
        return num1.value == Mathf.Abs(num2).ToString() && num1.isP == num2 >= 0;
    }

    public static bool operator !=(Num num1, Num num2)
    {
        return num1.value != num2.value || num1.isP != num2.isP;
    }

    public static bool operator !=(Num num1, string num2)
    {
        return num1.value != num2 || num1.isP != true;
    }

    public static bool operator !=(Num num1, int num2)
    {
        return num1.value != Mathf.Abs(num2).ToString() || num1.isP != num2 >= 0;
    }
    public override string ToString()
    {
        // The sign comes first, then the magnitude shortened by NumExpand.getString. For example,
        // -1234 shows "-1.23" followed by unit entry 1.
        return (this.isP ? "" : "-") + this.value.getString();
    }



}
