/*
 * Gender values with explicit integer codes; the default, zero, is Unknown.
 */
namespace GoogleMobileAds.Api
{
	public enum Gender
	{
		Unknown = 0,
		Male = 1,
		Female = 2
	}
}
