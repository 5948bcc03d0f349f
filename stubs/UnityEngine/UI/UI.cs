// Stand-in for the Unity engine's UI module (UnityEngine.UI): the game only names the namespace.
namespace UnityEngine.UI
{
    /// <summary>A uGUI text element; the game's own screens are drawn with 2D Toolkit instead.</summary>
    public class Text : Behaviour
    {
        public string text { get; set; } = string.Empty;
    }
}
