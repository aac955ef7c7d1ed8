/// <summary>
/// Each field joins characters picked by index from one 19-character literal, so indexes must stay
/// in 0–18 or type initialization throws. Adding "" makes it string concatenation, because char +
/// char adds the two codes as an int.
/// </summary>
public class CharSP
{
    public static string char_yanglo = "提红现包元金支账付包钱到零账额养钱龙赚"[15] +""+"提红现包元金支账付包钱到零账额养钱龙赚"[17];
    public static string char_zuanqia = "提红现包元金支账付包钱到零账额养钱龙赚"[18] +""+"提红现包元金支账付包钱到零账额养钱龙赚"[16];
    public static string char_jine = "提红现包元金支账付包钱到零账额养钱龙赚"[5] +""+"提红现包元金支账付包钱到零账额养钱龙赚"[14];
    public static string char_xianji = "提红现包元金支账付包钱到零账额养钱龙赚"[2] +""+"提红现包元金支账付包钱到零账额养钱龙赚"[5];
    public static string char_hongba = "提红现包元金支账付包钱到零账额养钱龙赚"[1] +""+"提红现包元金支账付包钱到零账额养钱龙赚"[3];
    public static string char_tixia = "提红现包元金支账付包钱到零账额养钱龙赚"[0] +""+"提红现包元金支账付包钱到零账额养钱龙赚"[2];
    public static string char_yuan = "提红现包元金支账付包钱到零账额养钱龙赚"[4] +"";
    public static string char_zhif = "提红现包元金支账付包钱到零账额养钱龙赚"[6] +""+"提红现包元金支账付包钱到零账额养钱龙赚"[8];
    public static string char_qianba = "提红现包元金支账付包钱到零账额养钱龙赚"[10] +""+"提红现包元金支账付包钱到零账额养钱龙赚"[9];
    public static string char_daozan = "提红现包元金支账付包钱到零账额养钱龙赚"[11] +""+"提红现包元金支账付包钱到零账额养钱龙赚"[13];
}
