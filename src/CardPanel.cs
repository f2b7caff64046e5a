using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CardPanel : MonoBehaviour {
	
	//보상 구분 번호...
	
	public int awardIndex;
	
	//재화로 구입하지 않고 선택한 카드 버튼...
	public CardPanelCardBtn selectedCardBtn;
	//5개의 버튼과 위치가 같으며, 몇개는 수행해서 화면에 처음 나오는 값을 바꾸어준다.
	public CardPanelCardBtn[] initBtn;
	
	public HUDControl HUDControl;
	
	
	public int price = 1000;
	public UILabel coinLbl;
	
	[HideInInspector]
	public List<CardPanelCardBtn> cardBtn = new List<CardPanelCardBtn>();
	
	//현재 인게임중 인지 아닌지 확인 하기..
	public bool inGame;
	
	public bool isRefresh = true;
	
	public EAwardPanelState panelState = EAwardPanelState.eAPS_Init;
	
	//상태가 전이하기 전 대기 혹은 딜레이 시간...
	public float stateDelay;
	
	public LocalTime localTime;
	
	//처음 나타날때 셋팅 값을 보여준다.
	public virtual void OnFadeIn() {
		stateDelay = 0;
		SetState( EAwardPanelState.eAPS_Init  );
	}
	
	//인게임 상태로 진입.
	public virtual void SetGameModle( bool flag ) {
		inGame = flag;
	}
	//인게임 일땐 가격이 0..
	public virtual void CelarPrice() {
		price = 0;		
	}
	
	/// <summary>
	/// Outside a game the cards re-deal only when isRefresh is set, so reopening keeps the last
	/// deal and price.
	/// </summary>
	public virtual void InitCardBtn() {
		if(  true == inGame ) {
			coinLbl.text = "本次翻牌免费";
			price = 0;
			
			for( int i = 0; i < initBtn.Length; ++i ) {
				StartCoroutine( initBtn[i].Init() );
			}
			// Clears cardBtn after starting the Init coroutines, so the list is empty when they
			// first resume.
			cardBtn.Clear();
		}
		else if( true == isRefresh ) {
			price = 1000;
			cardBtn.Clear();
			isRefresh = false;
			
			for( int i = 0; i < initBtn.Length; ++i ) {
				StartCoroutine( initBtn[i].Init() );
			}	
			
			coinLbl.text = "本次翻牌" + price + "金币";
		}
	}
	
	public virtual void SetEnableAllCard( bool enabled ) {
		for( int i = 0; i < initBtn.Length; ++i ) {
					initBtn[i].gameObject.GetComponent<BoxCollider>().enabled = enabled;
		}
		SenEnableNoSelectCard();	
	}
	
	/// <summary>
	/// Cards already in cardBtn stay unclickable even after all cards are enabled.
	/// </summary>
	public virtual void SenEnableNoSelectCard() {
		for( int i = 0; i < cardBtn.Count; ++i ) {
			cardBtn[i].gameObject.GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	/// <summary>
	/// Each unselected card gets a distinct award other than awardIndex, so the award list must
	/// hold at least as many entries as unselected cards.
	/// </summary>
	public virtual void OpenAllCard() {		
		int rnd = 0;
		var rndBtnList = new List<int>();		
		
		//선택하여 얻은 액자를 제외한 새로운 리스트 배열을 만든다.
		for( int i = 0; i < ScriptInfo.gScriptEventAwardInfo.Count; ++i ) {
			if( awardIndex != i ) { rndBtnList.Add( i ); }
		}		
		
		//5개의 버튼을 돌면서 선택되지 않은 액자에 새로운 랜덤 액자 리스트를 랜덤 하게 입력...
		for( int i = 0; i < initBtn.Length; ++i ) {
			if( !initBtn[i].selected ) {
				rnd = Random.Range( 0, rndBtnList.Count );					
				initBtn[i].Turn(  rndBtnList[rnd] );
				rndBtnList.RemoveAt( rnd );
			}
		}
		
		rndBtnList.Clear();
	}
	
	/// <summary>
	/// Update advances state by enum order, so Init, Select and ShowAwardDlg must stay consecutive.
	/// </summary>
	public virtual void SetState( EAwardPanelState state ) {
		
		switch( state ) {
			//메뉴 상태로 초기화.
			case EAwardPanelState.eAPS_Init:
				InitCardBtn();
			break;
			case EAwardPanelState.eAPS_Select:
				SetEnableAllCard( false );
				SetNextStateDelay( 1 );//1초 대기.
			break;
			case EAwardPanelState.eAPS_ShowAwardDlg:
				//팝업창을 띄우고 
				if (true == inGame)
				{
					this.HUDControl.SetActiveAwardPanel(true, this.awardIndex);
				}
				else 
				    UIControl.OpenPopupPanel( EUIPanel.eUIP_AwardPanel, awardIndex );
				
				//모든 액자를 선택 가능 상태로 변경한다.
				SetEnableAllCard( true );
				
				//버튼이 5개 이고, 인게임상태가 아니면... 새로 고침을 하여 번호를 보여준다.
				if( 5 == cardBtn.Count && false == inGame ) {
					isRefresh = true;
					InitCardBtn();
				}
			break;
		}
		
		panelState = state;		
	}
	
	public virtual void Update() {
		// A zero delay means no pending transition, so nothing advances.
		if( !Define.IsUpdateTime( stateDelay, localTime ) ) return ;

		if( 0 == stateDelay ) return ;
		
		stateDelay = 0;
		// Clear before SetState, since the new state may set its own delay.
		SetState( panelState + 1 );
	}		
	
	public virtual void SetNextStateDelay( float delay ) {
		stateDelay = delay;
	}
	
	public virtual void OnGetEventAwardInfo() {
		selectedCardBtn.Turn( MyInfo.gNetworkEventAwardInfo );
	}	
}
