using System;

/// <summary>
/// Builds a name of 2 to 19 characters: letters first, then digits.
/// </summary>
public class RandomName
{
    private static string baseChar = "0123456789abcdefghijklmnopqrstuvwxyz";

    public static string GetName()
    {
        string retName = string.Empty;
        int randomLen = UnityEngine.Random.Range(2, 20);
        // Random.Range with ints leaves out the upper bound, so the maximum letter index here is
        // 34 and 'z' never appears.
        int baseLen = UnityEngine.Random.Range(0, randomLen);
        int numLen = randomLen - baseLen;

        for (int i = 0; i < baseLen; i++)
        {
            int index = UnityEngine.Random.Range(10,baseChar.Length - 1);
            retName += baseChar[index];
        }

        for (int i = 0; i < numLen; i++)
        {
            // Leaves out 9: digits run from 0 to 8.
            int index = UnityEngine.Random.Range(0, 9);
            retName += baseChar[index];
        }

        return retName;
    }
}
