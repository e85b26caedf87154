/*
 * Three-state HDR bloom setting, Auto, On or Off, numbered zero to two.
 */
namespace UnityStandardAssets.ImageEffects
{
	public enum HDRBloomMode
	{
		Auto = 0,
		On = 1,
		Off = 2
	}
}
