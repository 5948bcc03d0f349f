/*
 * Checks a name against the Languages/ngword text resource, one word per line, and returns true
 * when the name contains any listed word, so true means a match was found.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class NameChecker {
    /// <summary>
    /// プレイヤー・アニモン名の入力チェック
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static bool CheckName(string name)
    {
		TextAsset text = (TextAsset)Resources.Load("Languages/ngword", typeof(TextAsset));
        List<string> ngWords = new List<string>();
        
        StringReader stream = new StringReader(text.text);
        while (0 < stream.Peek())
        {
            ngWords.Add(stream.ReadLine());
        }
        bool checkName = false;

        foreach (string ngWord in ngWords)
        {
            // Ordinal, case-sensitive substring test; an empty line in the list would match every
            // name, since Contains of an empty string is true.
            if(name.Contains(ngWord))
            {
                checkName = true;
                break;
            }
        }
        Resources.UnloadAsset(text);

        return checkName;
    }
}
