using UnityEngine;

[System.Serializable]
public class CoinPurchasePanel : MonoBehaviour {

	//팝업창 화면 나타나기..
	public virtual void OpenPanel() {
		UIControl.OpenPopupPanel( EUIPanel.eUIP_CoinPurchase );
	}
		
	
	 //처음 나타날때 셋팅 값을 보여준다.
	public virtual void OnFadeIn() {
		// Each button re-reads its price row every time the panel appears.
		var items = GetComponentsInChildren<CoinPurchasePanelBuyBtn>();
		for( int i = 0; i < items.Length; ++i ) {
			items[i].UpdateInfo();
		}	
	}
}
