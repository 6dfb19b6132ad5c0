public class LabelHelp
{
    /// <summary>Digits of num, ones first, padded with zeros to six (the longest sprite row).</summary>
    public static NumHelp ParseNum(int num)
    {
        NumHelp help = new NumHelp();
        string digits = System.Math.Abs(num).ToString();
        for (int i = digits.Length - 1; i >= 0; i--)
        {
            help.nums.Add(digits[i].ToString());
        }
        while (help.nums.Count < 6)
        {
            help.nums.Add("0");
        }
        return help;
    }
}
