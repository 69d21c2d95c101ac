// Stand-ins for the ads, Play Game Services and Facebook plug-ins: no ad network, leaderboard service
// or Facebook is reached from here.
using UnityEngine;

// The ads plug-in's script, on GameSettings.
public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public string AndroidLeaderboard;
    public string rateButtonLink;

    public void ShowInterstitial() => Debug.Log("Interstitial ad shown");
}

public enum GPGLeaderboardTimeScope { AllTime }

public static class PlayGameServices
{
    // The best score submitted while the process lives.
    internal static long best;

    public static void showLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope) =>
        Debug.Log("Leaderboard " + leaderboardId + " " + timeScope + " best " + best);
}

public class PlayGameServicesDemo : MonoBehaviour
{
    public void submitScore(long score)
    {
        if (score > PlayGameServices.best)
            PlayGameServices.best = score;
    }
}

public class FBResult
{
    public string Text;
}
