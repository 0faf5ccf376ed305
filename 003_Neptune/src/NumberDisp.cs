/// <summary>
/// 表示用文字列変換
/// </summary>
public class NumberDisp
{
    private static NumberDisp instance;

    public static NumberDisp Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new NumberDisp();
            }
            return instance;
        }
    }

    /// <summary>
    /// 小桁数切り捨てて数字を文字にする
    /// </summary>
    /// <param name="num">対象の数字</param>
    /// <param name="disp_digits">表示の桁数</param>
    public string ConvNum(int num, int disp_digits, bool isIgnorePlus = false, bool isNoComma = false)
    {
        // With num 123456 and disp_digits 5, the number has 6 digits. The loop builds 99,999 from
        // the right, putting a comma before every third 9, and appends + to give 99,999+.
        // isNoComma gives 99999 instead, and isIgnorePlus drops the +.
        int digits = Digits(num);

        if (digits > disp_digits)
        {
            string ret = string.Empty;
            for (int i = 0; i < disp_digits; i++)
            {
                if (!isNoComma && i != 0 && i % 3 == 0)
                {
                    ret = "," + ret;
                }
                ret = "9" + ret;
            }
            
            if (!isIgnorePlus)
            {
                ret += "+";
            }

            return ret;
        }

        // The #,### format prints nothing for 0, hence the explicit "0". Other values get culture
        // group separators, so 1234567 becomes 1,234,567.
        if (num == 0)
        {
            return "0";
        }
        return string.Format("{0:#,###}", num);
    }

    /// <summary>
    /// 与えられた数の桁数を算出
    /// </summary>
    private int Digits(int num)
    {
        int cnt = 0;
        // A do-while loop, so 0 counts as one digit. The sign is ignored, so -123 counts as 3
        // digits.
        do
        {
            num = num / 10;
            cnt++;
        } while (num != 0);

        return cnt;
    }

    //与えられた数を指定した値で抑べつする
    public string ConvNumItemMax(int num, int itemMax)
    {
        string ret = string.Empty;

        if (num > itemMax)
        {
            // With num 1500 and itemMax 999, the result is 999+. Because #,### prints nothing for
            // 0, an itemMax of 0 gives just +.
            ret = string.Format("{0:#,###}", itemMax);
            ret += "+";
            return ret;
        }

        if (num == 0)
        {
            return "0";  
        }

        ret = string.Format("{0:#,###}", num);
        return ret;
    }

    /// <summary>
    /// ItemMasterのitemLifeMaxViewをいただけるアイテムで判定しオーバー時「+」を返す
    /// </summary>
    public string ConvNumItem(int num, int itemid)
    {
        string ret = string.Empty;

        ItemData data = masterDataManager.Instance.GetItemData(itemid);
        // When no item data is found, the cap is skipped and the number is formatted as it is.
        if (data != null && num > data.itemLifeMaxView)
        {
            ret = string.Format("{0:#,###}", data.itemLifeMaxView);
            ret += "+";
            return ret;
        }

        if (num == 0)
        {
            return "0";
        }

        ret = string.Format("{0:#,###}", num);
        return ret;
    }

    /// <summary>
    /// 桁数の上限なしで数字を文字にする (an int has at most 10 digits)
    /// </summary>
    public string ConvNum(int num)
    {
        return ConvNum(num, 10);
    }
}
