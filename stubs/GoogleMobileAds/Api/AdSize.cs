// Stand-in for the Google Mobile Ads plugin's banner size, which IBannerClient names.
namespace GoogleMobileAds.Api
{
	public class AdSize
	{
	}
}
