/*
 * Plays named sounds on three channels chosen by type: 1 is a single looping background source,
 * while 2 and 3 are pools of one-shot sources for player and other sounds. Clips come from
 * ResHelper.Self.LoadSound, and each new source is a clone of the child sourceAudio parented under
 * this object. A pooled source counts as free while it is disabled. After each one-shot play, a
 * coroutine disables it again once the clip should have ended, so it can be reused. Per-channel
 * flags gate playback, and the volume setters push new levels to existing sources.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


public class SoundHelper : MonoBehaviour 
{

	AudioSource	 sourceAudio  ;

	AudioSource backSource = null;
	bool	backSoundEnable = true ;
	bool	playerSoundEnable = true ;
	bool	otherSoundEnable = true ;

	List<AudioSource> playerAudio = new List<AudioSource>();
	List<AudioSource> otherAudio = new List<AudioSource>();
	
	float soundValBack = 1f;
	float soundValPalyer =1f;
	float soundValOther = 1f;

	static SoundHelper self = null ;
	public static SoundHelper Self
	{
		get{ return self ;}
	}

	void Awake()
	{
		sourceAudio = transform.Find("sourceAudio").GetComponent<AudioSource>();
		if (self == null)
		{
			self = this ;
		}
		if (backSource != null)
		{
			backSource.enabled = false;
		}
		foreach (AudioSource a in playerAudio)
		{
			a.enabled = false;
		}
		foreach (AudioSource a in otherAudio)
		{
			a.enabled = false;
		}
	}

	public bool BackSoundEnable
	{ set { backSoundEnable = value ; } }

	public bool PlayerSoundEnable
	{ set { playerSoundEnable = value ; } }

	/// <summary>
	/// Besides setting the flag, this drives NGUITools.soundVolume, setting it to 0 when disabled.
	/// </summary>
	public bool OtherSoundEnable
	{ 
		set 
		{ 
			otherSoundEnable = value ; 
			if (otherSoundEnable)
			{
				NGUITools.soundVolume = soundValOther;
			}
			else
			{
				NGUITools.soundVolume = 0;
			}
		} 
	}

	public float SoundValBack
	{
		set
		{
			soundValBack = value;
			if (backSource != null)
				backSource.volume = soundValBack;
		}
	}
	
	public void SmoothBackSound(float val , float time)
	{
		if (backSoundEnable && backSource != null)
		{
			TweenVolume.Begin(backSource.gameObject , time , soundValBack * val);
		}
	}
	
	public float SoundValPlayer
	{
		set
		{
			soundValPalyer = value;
			foreach (AudioSource a in playerAudio)
			{
				a.volume = soundValPalyer;
			}
		}
	}
	
	public float SoundValOther
	{
		set
		{
			soundValOther = value;
			NGUITools.soundVolume = soundValOther;
			foreach (AudioSource a in otherAudio)
			{
				a.volume = soundValOther;
			}
		}
	}


	/// <summary>
	/// Only type 1 acts here. If the named clip is already on an enabled background source, it just
	/// fades the volume over overtime; otherwise it restarts the sound through PlaySound. Nothing
	/// happens until a background source holding a clip exists.
	/// </summary>
	public void RePlaySound(string name , int type , float soundval = 1 , float overtime = 0.5f)
	{
		if (type == 1 && !backSoundEnable)
		{
			return ;
		}

		if (type == 2 && !playerSoundEnable)
		{
			return ;
		}

		if (type == 3 && !otherSoundEnable)
		{
			return ;
		}

		if (type == 1)
		{
			if (backSource != null)
			{
				if (backSource.clip != null)
				{
					if (backSource.clip.name.Equals(name))
					{
						if (backSource.enabled)
						{
							SmoothBackSound(soundval , overtime);
						}
						else
						{
							PlaySound(name , type , soundval);
						}
					}
					else
					{
					 	PlaySound(name , type , soundval);
					}
				}
			}
		}
	}

	/// <summary>
	/// Plays the sound.
	/// </summary>
	/// <param name="name">Name.</param>
	public void PlaySound(string name , int type , float soundval = 1)
	{
 		AudioClip ac = null;

		if (type == 1 && !backSoundEnable)
		{
			return ;
		}

		if (type == 2 && !playerSoundEnable)
		{
			return ;
		}
	
		if (type == 3 && !otherSoundEnable)
		{
			return ;
		}
		if (type == 1)
		{
			ac = ResHelper.Self.LoadSound(name);
			if (backSource == null)
			{
				backSource = Instantiate(sourceAudio) as AudioSource ;
				backSource.transform.parent = transform;
			}
			backSource.enabled = true;
			backSource.clip = ac;
			backSource.Play();
			backSource.loop = true;
			// Fades from the source's current volume to the background level scaled by soundval,
			// over half a second.
			TweenVolume.Begin(backSource.gameObject , 0.5f , soundValBack * soundval);
			return ;
		}

		// Any type other than 1 or 3 falls through to the player pool and player volume; for type
		// 3, a soundval of exactly 1 means the channel level is used.
		List<AudioSource> lastplayList = playerAudio ;
		float volval = soundValPalyer;
		if (type == 3)
		{
			lastplayList = otherAudio ;
			volval = soundval == 1f ? soundValOther : soundval;
		}
				
		ac = ResHelper.Self.LoadSound(name);
		if (ac != null)
		{
			AudioSource source = null;
			foreach (AudioSource s in lastplayList)
			{
				if (!s.enabled )
				{
					source = s ;
					break;
				}
			}

			if (source == null)
			{
				source = Instantiate(sourceAudio) as AudioSource ;
				source.transform.parent = transform;
				lastplayList.Add(source);
			}

			if (source != null)
			{
				source.enabled = true;
				source.clip = ac;
				source.Play();
				source.loop = false;
				source.volume = volval;

				// The extra 0.1 seconds lets the clip finish before the source is disabled and
				// returned to the pool.
				StartCoroutine(enabledSource(source , ac.length + 0.1f));
			}
		}
	}

	IEnumerator enabledSource(AudioSource ad , float time)
	{
		yield return new WaitForSeconds(time);
		
		ad.enabled = false ;
	}
}
