/*
 * Pairs an audio clip with a volume and a number defaulting to -1.
 */
using UnityEngine;


[System.Serializable]
public class SoundSetting
{
	public AudioClip 	Clip		= null;
	public float     	Volume		= 1f;
	public int       	UniqueNumber= -1;

}
