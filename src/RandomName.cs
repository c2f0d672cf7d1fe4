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
        int baseLen = UnityEngine.Random.Range(0, randomLen);
        int numLen = randomLen - baseLen;

        for (int i = 0; i < baseLen; i++)
        {
            // Random.Range with ints leaves out the upper bound: letters run from 'a' to 'z'.
            int index = UnityEngine.Random.Range(10,baseChar.Length);
            retName += baseChar[index];
        }

        for (int i = 0; i < numLen; i++)
        {
            // Digits run from 0 to 9.
            int index = UnityEngine.Random.Range(0, 10);
            retName += baseChar[index];
        }

        return retName;
    }
}
