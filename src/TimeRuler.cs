/*
 * Named stopwatch registry for profiling. GetInstance returns the ruler for a tag, or adds a new
 * TimeRuler component to one shared GameObject and records it under that tag. Dump logs each
 * ruler's milliseconds along with its share of the total.
 */
using UnityEngine;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;

public class TimeRuler : MonoBehaviour
{
    private static bool showIndividually = false;

    private static GameObject instance = null;
    private static Dictionary<string, TimeRuler> rulerList = new Dictionary<string, TimeRuler>();

    private Stopwatch stopwatch;
    private string rulerTag = string.Empty;

    private long elapsedTime
    {
        get
        {
            return stopwatch.ElapsedMilliseconds;
        }
    }

    private static TimeRuler GetInstance(string _tag)
    {
        if (rulerList.ContainsKey(_tag))
        {
            return rulerList[_tag];
        }
        if (instance == null)
        {
            instance = new GameObject("TimeRuler");
        }

        TimeRuler ruler = instance.AddComponent<TimeRuler>();
        ruler.rulerTag = _tag;
        rulerList.Add(_tag, ruler);
        ruler.stopwatch = new Stopwatch();

        return ruler;
    }
    
    /// <summary>
    /// Because of Conditional, calls to Start and Stop are removed at compile time unless the
    /// _DEBUG symbol is defined.
    /// </summary>
    [Conditional("_DEBUG")]
    public static void Start(string _tag)
    {
    }
    
    [Conditional("_DEBUG")]
    public static void Stop(string _tag)
    {
    }
    
    public override string ToString()
    {
        return string.Format("TimeRuler:{0}__{1}", rulerTag, elapsedTime);
    }
    
    private void LateUpdate()
    {
    }

    public static void Dump()
    {
        var allTime = rulerList.Values.Sum((a) =>
                                           {
                                               return a.elapsedTime;
                                           });
        
        string text = string.Empty;
        foreach (var ruler in rulerList.Values)
        {
            // The share is a plain fraction, so 30 ms out of 100 ms prints 0.3. When every ruler
            // reads 0, the division gives NaN.
            text += string.Format("{0}:{1}ms -- {2}%\n", ruler.rulerTag, ruler.elapsedTime, (float)ruler.elapsedTime / (float)allTime);
            
        }
        UnityEngine.Debug.Log(text);
    }
}
