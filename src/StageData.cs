using UnityEngine;

/// <summary>
/// Stage kinds, as in gameBase.p_StageType.
/// </summary>
public class StageData
{
	public enum STAGE_TYPE
	{
		TEST = 0,	// test play: no ranking
		NORMAL = 1,
		HARD = 2,
		TAG = 3,
	}
}
