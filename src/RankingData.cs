/*
 * Holds one ranking entry; score and track_record are kept as strings, not numbers.
 */
using UnityEngine;

public struct RankingData
{
	public int rank;
	public string name;
	public string score;
	public string track_record;
}
