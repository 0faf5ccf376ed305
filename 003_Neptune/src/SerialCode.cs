/*
 * Plain data record for a serial-code campaign entry. Its factories build placeholder entries that
 * keep the default title, time and id.
 */
using System.Collections.Generic;

public class SerialCode
{
    public string title = "ダミーテキスト";

    public int id = -1;

    public string time = "ダミー時間";

    public static List<SerialCode> dummyList()
    {
        List<SerialCode> codes = new List<SerialCode>();
        // Builds ten entries, appending the loop index to each title and time. The fourth entry,
        // for example, gets the suffix 3. The id of every entry stays -1.
        for (int i = 0; i < 10; i++)
        {
            SerialCode serialCode = dummy();
            serialCode.title += i;
            serialCode.time += i;
            codes.Add(serialCode);
        }
        return codes;
    }

    public static SerialCode dummy()
    {
        SerialCode result = new SerialCode();
        return result;
    }
}
