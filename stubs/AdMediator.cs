// Stand-in for the ad network: it only counts the interstitials asked for.
public static class AdMediator
{
	public static int asked;

	public static void showInterstitial() => asked++;
}
