/*
 * Opens the item shop scene and preselects a button, plays sounds and writes log lines for item
 * events, and refreshes inforPanel on level-up and fade-in. audioClip needs at least two clips.
 */
using UnityEngine;

[System.Serializable]
public class ItemShopPanel : MonoBehaviour {
	
	//--------------
	// 가변 데이터
	//--------------
	public InforPanel	inforPanel;
	public GameObject effectLevelUpObj;
	public AudioClip[] audioClip;
	
	
	//----------------
	// 가변 함수
	//----------------
	public virtual void OpenPanelParam ( int index  )
	{
		UIControl.OpenUIScene (EUIState.eUIS_ItemShop);
		
		ItemBtn[] itemBtnList = gameObject.GetComponentsInChildren<ItemBtn> ();
		
		for ( int i=0; i<itemBtnList.Length; ++i )
		{
			// Index 0 picks the first button in hierarchy order whose shopItemIndex is 10 or less.
			// Any other index needs an exact match, and with none nothing is selected.
			if( index == 0 )
			{
				//무기를 표시합니다.
				if( itemBtnList[i].shopItemIndex <= 10 )
				{
					itemBtnList[i].gameObject.SendMessage("Select", SendMessageOptions.DontRequireReceiver);
					break;
				}
			}
			else if( index == itemBtnList[i].shopItemIndex )
			{
				itemBtnList[i].gameObject.SendMessage("Select", SendMessageOptions.DontRequireReceiver);
				break;
			}
		}		
	}//OpenPanelParam()
	
	
	public virtual void OnSetItem()
	{
		SystemLog.AddLog("箱子打开了!");
		
		NGUITools.PlaySound(audioClip[1], 1.0f, 1.0f);
	}
	
	public virtual void OnAddItem()
	{
		SystemLog.AddLog("物品增加了.");
		
		NGUITools.PlaySound(audioClip[1], 1.0f, 1.0f);
	}
	
	
	public virtual void OnCharLevelUp()
	{
		SystemLog.AddLog("武器升级了.");
		
		// Turning the effect off and then on restarts it even if it was still playing.
		effectLevelUpObj.SetActive(false);
		effectLevelUpObj.SetActive(true);
		
		inforPanel.UpdateInfo();
		
		NGUITools.PlaySound(audioClip[0], 1.0f, 1.0f);
	}
	
	public virtual void OnFadeIn()
	{
		inforPanel.UpdateInfo();
	}
}
