/*
 * Spends the money price to roll a random bonus ability for the panel's character. The roll picks
 * a bonus entry, which is passed to UpdateBonusAbility, and then OnUpdateBonusAbility is broadcast
 * so panels redraw.
 */
using UnityEngine;

[System.Serializable]
public class CharLevelUpPanelMoneyBtn : MonoBehaviour {
	public CharLevelUpPanel charLevelUpPanel ;
	public UILabel priceLbl;

	public virtual void Awake() {
		priceLbl.text = Define.PRICE_CHAR_BONUSABILITY_UP_MONEY.ToString("#0");
	}
	
	public virtual void OnClick() {		
		var bonus = new BonusAbilityInfo();
		
		if( 0 != Define.PRICE_CHAR_BONUSABILITY_UP_MONEY ) {
			if( !MyInfo.gUserInfo.SubtractMoney( Define.PRICE_CHAR_BONUSABILITY_UP_MONEY ) )
				{ UIControl.OnLinkMoney(); return; }
		}
		
		// Random.Range with int arguments excludes the upper bound, so the roll is 0 to 999.
		if( false == ShopInfo.GetBonusAbilityInfoForChar( Random.Range( 0, 1000), bonus ) )
			return ;
		
			 MyInfo.gCharInventory.UpdateBonusAbility( charLevelUpPanel.charType, bonus.mType, bonus.mValue );
		
			UIControl.OnPacketEvent( "OnUpdateBonusAbility" );
		
	}
}
