// Stand-in for Prime31's Etcetera plug-in for Android (EtceteraAndroid): the review page call the
// game makes. There is no Play Store here, so it accepts the call and does nothing visible.
public static class EtceteraAndroid
{
    /// <summary>Would open the game's page in the Play Store; does nothing here.</summary>
    public static void openReviewPageInPlayStore(bool useExplicitPackageName)
    {
    }
}
