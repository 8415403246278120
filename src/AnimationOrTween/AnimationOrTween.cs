/*
 * Shared enums for enable, disable and playback-direction choices.
 */
using UnityEngine;

namespace AnimationOrTween
{
	public enum EnableCondition
	{
		DoNothing, EnableThenPlay,
	}
	
	public enum DisableCondition
	{
		/// <summary>
		/// Values match the signs in Direction, so 1 pairs with Forward and -1 with Reverse.
		/// </summary>
		DoNotDisable = 0, DisableAfterForward = 1, DisableAfterReverse = -1,
	}
	
	public enum Direction
	{
		Reverse = -1, Toggle = 0, Forward = 1,
	}
}
