// Stand-in for the native status bar plug-in (PluginSetStatusBarBounds) the game calls at start to
// fit the screen around the device's status bar. There is no status bar here, so it does nothing.
public static class PluginSetStatusBarBounds
{
    public static void SetStatusBarBounds()
    {
    }
}
