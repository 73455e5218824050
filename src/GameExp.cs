/*
 * Reads per-level experience values from Exp.csv into a static cache on first use, and gives the
 * gain between neighbouring levels as the difference of two values.
 */
using Game.Tool;

public class GameExp
{
    private static string[] arrGmaeExp;
    public static int GetUpGameExp(int level)
    {
        int gameExp = 0;

        if (arrGmaeExp == null)
        {
            string[] arr = StreamTool.LoadStreamingText("Exp.csv");
            if (arr == null || arr.Length < 2)
            {
                // The cache stays null here, so a later call tries loading again.
                return gameExp;
            }
            int count = arr.Length;
            arrGmaeExp = new string[count - 2];
            for (int i = 2; i < count; i++)
            {
                if (string.IsNullOrEmpty(arr[i]))
                {
                    continue;
                }

                string str = arr[i].Split(',')[1];
                // Row i goes to slot i-2, so level 1 reads the file's third line. The kept value
                // is the second column with its last character removed.
                arrGmaeExp[i - 2] = str.Remove(str.Length - 1, 1);
            }
        }

        gameExp = FontTool.tryParse(arrGmaeExp[level - 1]);

        return gameExp;
    }

    public static int GetUpAGameExp(int level)
    {
        // Level 90 and above gives 0. Otherwise, values 100 and 250 at levels 3 and 4 give 150.
        if (level >= 90) return 0;
        int nCurrGetExp = GetUpGameExp(level);
        int nNextGetExp = GetUpGameExp(level + 1);
        return nNextGetExp - nCurrGetExp;
    }
}
