/*
 * Lists the ways a right click can move the fader's value.
 */
namespace albeRix
{

	public enum EFaderRightClickMode
	{
		SetToMax = 0,
		SetToMin = 1,
		SetToMiddle = 2,
		ToggleMinMax = 3,
		NONE = 4
	}
}
