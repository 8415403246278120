using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// BGM and SE by key: one AudioSource per key, its clip loaded from Resources "Sound/" + key.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public enum SOUND_KIND
	{
		BGM_00,
	}

	private Dictionary<string, AudioSource> m_Sources = new Dictionary<string, AudioSource>();

	private AudioSource GetSource( string key )
	{
		AudioSource source;
		if( !m_Sources.TryGetValue( key, out source ) )
		{
			source = gameObject.AddComponent<AudioSource>();
			source.clip = Resources.Load<AudioClip>( "Sound/" + key );
			m_Sources[ key ] = source;
		}
		return source;
	}

	public void PlayBGM( string key )
	{
		AudioSource source = GetSource( key );
		source.loop = true;
		source.volume = 1.0f;
		source.Play();
	}

	//! Stops at once: the stand-in has no volume to fade over fadeTime.
	public void StopBGM( string key, float fadeTime, SOUND_KIND kind = SOUND_KIND.BGM_00 )
	{
		GetSource( key ).Stop();
	}

	public void PauseBGM( string key, bool pause )
	{
		if( pause )
		{
			GetSource( key ).Pause();
		}
		else
		{
			GetSource( key ).UnPause();
		}
	}

	//! volume < 0 plays at full volume.
	public void PlaySE( string key, float volume = -1f, float delay = 0f, bool loop = false )
	{
		AudioSource source = GetSource( key );
		source.volume = volume < 0f ? 1.0f : volume;
		source.loop = loop;
		if( delay > 0f )
		{
			StartCoroutine( PlayDelayed( source, delay ) );
		}
		else
		{
			source.Play();
		}
	}

	private IEnumerator PlayDelayed( AudioSource source, float delay )
	{
		yield return new WaitForSeconds( delay );
		source.Play();
	}
}
