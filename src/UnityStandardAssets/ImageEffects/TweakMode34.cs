/*
 * A two-value setting that chooses Basic (zero) or Complex (one).
 */
namespace UnityStandardAssets.ImageEffects
{
	public enum TweakMode34
	{
		Basic = 0,
		Complex = 1
	}
}
