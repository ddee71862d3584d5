/*
 * Direction and DisableCondition share -1 for reverse, 0 for neutral and 1 for forward, so their
 * values line up.
 */
using UnityEngine;

namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	};

	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	};

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	};
}
