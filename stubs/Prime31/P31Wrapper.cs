// Stand-in for the Prime31 web view wrapper (P31Wrapper) the game calls to close any web view it
// opened. No web view is ever open here, so closing does nothing.
public static class P31Wrapper
{
    /// <summary>Would close the open web view; there is none, so it does nothing.</summary>
    public static void CloseWebView()
    {
    }
}
