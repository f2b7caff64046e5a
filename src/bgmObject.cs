/*
 * Keeps a music AudioSource and NGUI's global sound volume in line with the music and effect flags
 * in MyInfo. On the first Update after Start it applies both flags, then checks them every frame
 * and acts only when a flag differs from its copy in localBGM or localSound.
 */
using System;
using UnityEngine;

[Serializable]
public class bgmObject : MonoBehaviour
{
	public bool localBGM;

	public bool localSound;

	public AudioSource audioSource;

	public bool init;

	public bgmObject()
	{
		localBGM = true;
		localSound = true;
	}

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
		// Makes the first Update apply both settings whatever the constructor set.
		init = false;
	}

	public virtual void Update()
	{
		if (!init)
		{
			localBGM = MyInfo.gGameOptionInfo.mBackMusic;
			if (localBGM)
			{
				audioSource.Play();
			}
			else
			{
				audioSource.Stop();
			}
			localSound = MyInfo.gGameOptionInfo.mEffectSound;
			if (localSound)
			{
				// Effect sounds are only switched fully on at 1 or fully off at 0.
				NGUITools.soundVolume = 1f;
			}
			else
			{
				NGUITools.soundVolume = 0f;
			}
			init = true;
		}
		else
		{
			// Plays or stops the music only when the flag has changed, so a track that is playing
			// is not restarted every frame.
			if (localBGM != MyInfo.gGameOptionInfo.mBackMusic)
			{
				localBGM = MyInfo.gGameOptionInfo.mBackMusic;
				if (localBGM)
				{
					audioSource.Play();
				}
				else
				{
					audioSource.Stop();
				}
			}
			if (localSound != MyInfo.gGameOptionInfo.mEffectSound)
			{
				localSound = MyInfo.gGameOptionInfo.mEffectSound;
				if (localSound)
				{
					NGUITools.soundVolume = 1f;
				}
				else
				{
					NGUITools.soundVolume = 0f;
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
