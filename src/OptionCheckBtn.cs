/*
 * Toggles one boolean game option in MyInfo.gGameOptionInfo, chosen by optionName, and mirrors it
 * in a check-mark sprite. Awake caches the sprite, OnEnable shows the stored value, and OnClick
 * flips it. SetOptionValue writes the option and, for music and effect sound while the PlayStage
 * scene is loaded, applies the change at once.
 */
using UnityEngine;

public class OptionCheckBtn : MonoBehaviour {
	public EGameOption optionName;
	public GameObject checkedImgObj;
	[HideInInspector]
	public UISprite checkedImg;
	
	
	// Use this for initialization
	public OptionCheckBtn()
	{
		// Default before the inspector value is applied; with eGO_None, GetOptionValue returns
		// false and SetOptionValue changes nothing.
		this.optionName = EGameOption.eGO_None;
	}
	
	public void Awake()
	{
		// Must run before OnEnable, which reads checkedImg.
		checkedImg = (UISprite)checkedImgObj.GetComponent(typeof(UISprite));
	}
	
	public void OnEnable () 
	{
		checkedImg.enabled = GetOptionValue();
	}
	
	public void OnClick()
	{
		if( GetOptionValue() )
		{		
			checkedImg.enabled = false;
			SetOptionValue( false );
		}
		else
		{
			checkedImg.enabled = true;
			SetOptionValue( true );
		}
	}
	
	public void SetOptionValue(bool enabled)
	{
		bool isOn = true;
		switch( optionName )
		{
			case EGameOption.eGO_BackMusic:
				MyInfo.gGameOptionInfo.mBackMusic = enabled;
				
				if( Application.loadedLevelName == "PlayStage" )
					GameObject.FindGameObjectWithTag("SoundManager").SendMessage("PlaySoundRandomBGM");
				
				break;
			case EGameOption.eGO_EffectSound:
				MyInfo.gGameOptionInfo.mEffectSound = enabled;
				
				if( Application.loadedLevelName == "PlayStage" )
				{
					// isOn is true, so volume becomes 1 when the sound is enabled and 0 otherwise.
					if( enabled == isOn )
						NGUITools.soundVolume = 1.0f;
					else
				    	NGUITools.soundVolume = 0.0f;
				}
				break;
			case EGameOption.eGO_DirectionKey:
				MyInfo.gGameOptionInfo.mDirectionKey = enabled;
				break;
		}
	}
		
	public bool GetOptionValue()
	{
		switch( optionName )
		{
			case EGameOption.eGO_BackMusic:
				return MyInfo.gGameOptionInfo.mBackMusic;
			case EGameOption.eGO_EffectSound:
				return MyInfo.gGameOptionInfo.mEffectSound;
			case EGameOption.eGO_DirectionKey:
				return MyInfo.gGameOptionInfo.mDirectionKey;
		}
		
		return false;
	}
}
