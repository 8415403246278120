/*
 * Holds a serialized table of sound entries, each giving a BGM or SE type, a lookup key, an asset
 * path and a volume that defaults to 1. Entries are read through Param, which exposes the array
 * itself.
 */
using System;
using UnityEngine;

public class SoundList : DataClassBase
{
	public enum SOUND_TYPE{
		BGM=0,
		SE,
		MAX_NUM
	}

	[Serializable]
	public class InnerClass
	{
		[SerializeField] SOUND_TYPE 	m_SoundType		= SOUND_TYPE.BGM;
		[SerializeField] private string	m_SoundKey 		= string.Empty;
		[SerializeField] private string	m_AssetPath 	= string.Empty;
		[SerializeField] private float 	m_Volume 		= 1.0f;

		public SOUND_TYPE SoundType{
			get		{return m_SoundType;}
			set		{m_SoundType = value;}
		}
		public string SoundKey{
			get{return m_SoundKey;}
			set{m_SoundKey = value;}
		}
		public string AssetPath{
			get{return m_AssetPath;}
			set{m_AssetPath = value;}
		}
		public float Volume{
			get{return m_Volume;}
			set{m_Volume = value;}
		}
	}

	[SerializeField] private InnerClass[] m_Param;
	public InnerClass[] Param{get{return m_Param;}}
}
