/*
 * Chooses how the fader shows its value: nothing, a percent, or a speed factor.
 */
namespace albeRix
{

	public enum EFaderValueDisplayMode
	{
		NoValue = 0,
		DimmerPercent = 1,
		speedFactor = 2
	}
}
