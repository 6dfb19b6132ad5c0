using System.Collections.Generic;

/// <summary>The digits of a number, ones first, for rows of digit sprites.</summary>
public class NumHelp
{
    public List<string> nums = new List<string>();
}
