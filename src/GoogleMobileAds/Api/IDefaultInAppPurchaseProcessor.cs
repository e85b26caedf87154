using GoogleMobileAds.Common;
namespace GoogleMobileAds.Api
{
	/// <summary>
	/// An interface for handling and finishing processing of in-app purchases made for products configured
	/// in the AdMob UI. Publishers should implement an instance of this interface to handle their own
	/// IInAppPurchaseResult once you have properly validated its authenticity and correctness.
	/// </summary>
	public interface IDefaultInAppPurchaseProcessor
	{
		/// <summary>
		/// The Google Play in-app billing public key.
		/// </summary>
		string AndroidPublicKey { get; }

		/// <summary>
		/// Receives a completed purchase. The implementation finishes it through
		/// IInAppPurchaseResult.FinishPurchase.
		/// </summary>
		void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

		/// <summary>
		/// Checks to see if this is a purchase for a product that should be handled with this in-app
		/// purchase handler.
		/// </summary>
		/// <returns><c>true</c> to indicate that this in-app purchase should be handled on the current
		/// device, <c>false</c> otherwise.</returns>
		/// <param name="sku">The SKU for a purchase received from Google Play.</param>
		bool IsValidPurchase(string sku);
	}
}
