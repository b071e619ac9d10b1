// Stand-in for Prime31's Etcetera plug-in: the review prompt never appears.
public static class EtceteraAndroid
{
    public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isTestMode) { }
}
