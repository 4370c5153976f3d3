// Stand-ins for the ad service (Google Mobile Ads, through the game's AdmobManager and
// ManagerGoogle) and the billing service (BillingManager): they print what would be shown or
// asked. Billing always answers unpaid, so nothing unlocks.
namespace GoogleMobileAds.Api
{
	public enum AdPosition { TopRight }
}

public class AdmobManager
{
	public static readonly AdmobManager Instance = new AdmobManager();

	public void RepositionBanner(GoogleMobileAds.Api.AdPosition position) { System.Console.WriteLine("ad: banner moved to " + position); }
}

public class ManagerGoogle
{
	public static readonly ManagerGoogle Instance = new ManagerGoogle();

	public void ShowFullscreenBanner() { System.Console.WriteLine("ad: fullscreen banner"); }
	public void ShowSmallBanner() { System.Console.WriteLine("ad: small banner"); }
}

public class BillingManager
{
	public static readonly BillingManager Instance = new BillingManager();

	public void Purchase(string id) { System.Console.WriteLine("billing: purchase of " + id + " asked; answer: not paid, nothing unlocked"); }
}
