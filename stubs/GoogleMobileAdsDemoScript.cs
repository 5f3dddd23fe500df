// Plain stand-in for the game's ad script (an ad service): no ad network here, it only logs.
public class GoogleMobileAdsDemoScript
{
    public static readonly GoogleMobileAdsDemoScript instance = new();
    public void showGameOverInterstitial() => UnityEngine.Debug.Log("Ad: game over interstitial shown");
}
