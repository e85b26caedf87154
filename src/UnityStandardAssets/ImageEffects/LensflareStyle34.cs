/*
 * Lens flare style choices, Ghosting, Anamorphic or Combined, numbered from zero.
 */
namespace UnityStandardAssets.ImageEffects
{
	public enum LensflareStyle34
	{
		Ghosting = 0,
		Anamorphic = 1,
		Combined = 2
	}
}
