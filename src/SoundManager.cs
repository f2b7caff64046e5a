/*
 * Plays one-shot effects through this object's AudioSource and background music from the playBGM
 * sources. Each is gated by the player's sound options in MyInfo.gGameOptionInfo.
 */
using UnityEngine;

[System.Serializable]
public class SoundManager : MonoBehaviour {

	
	public float MainVolume = 1.0f;
	public float effectTuneVolume = 1.0f;
	

	public AudioSource[] playBGM;

	public virtual void Awake () {
		PlaySoundRandomBGM();
	}

	/// <summary>
	/// Uses MainVolume, while effectTuneVolume, set by SetEffectVolume, applies only through
	/// PlaySoundEffectTune.
	/// </summary>
	public virtual void PlaySoundEffect (AudioClip clip) {
		PlaySoundEffect(clip, this.MainVolume);
	}


	public virtual void PlaySoundEffect (AudioClip clip, float volume) {
		if ((MyInfo.gGameOptionInfo.mEffectSound == false) || (clip == null))
			return;
		
		audio.PlayOneShot(clip, volume);
	}

	public virtual void SetEffectVolume (float vol) {
		effectTuneVolume = vol;
	}

	public virtual void PlaySoundEffectTune (AudioClip clip) {
		PlaySoundEffect(clip, effectTuneVolume);
	}

	/// <summary>
	/// Plays the first source only, and with music off it stops that source instead.
	/// </summary>
	public virtual void PlaySoundRandomBGM () {
		if (MyInfo.gGameOptionInfo.mBackMusic == false) {
			playBGM[0].Stop();
			return;
		} else {
			if ((playBGM == null) || (playBGM.Length == 0)) {
				Debug.LogError("SoundManager::PlaySoundRandomBGM - playBGM is null");
				return;
			} else {
				playBGM[0].Play();
			}
		}
	}

	public virtual void PlaySoundStageBGM () {
		if (MyInfo.gGameOptionInfo.mBackMusic == false) {
			return;
		} else {
			if ((playBGM == null) || (playBGM.Length == 0)) {
				Debug.LogError("SoundManager::PlaySoundRandomBGM - playBGM is null");
			} else {

				// StageType picks the source, clamped into range, so StageType 7 with three
				// sources plays index 2. With music off, nothing is stopped.
				int index = GameSceneInfo.StageType;
				if (index < 0 ) index = 0;
				else if (index >= playBGM.Length) index = playBGM.Length-1;  

				playBGM[index].Play();
			}
		}
	}
	public virtual void Main () {}
}
