/*
 * Receives each ICustomInAppPurchase to process through its single method.
 */
namespace GoogleMobileAds.Api
{
	public interface ICustomInAppPurchaseProcessor
	{
		void ProcessInAppPurchase(ICustomInAppPurchase purchase);
	}
}
