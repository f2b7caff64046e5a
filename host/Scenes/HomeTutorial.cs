// HomeScene: the home guide "ToturialPanel" (its pointer for each step the buttons send,
// hidden until GotoTutorial, and the toast label), the references to it that the scene wires
// (UIState.toturial and the buttons' toturial/tutorial fields), and the title's gift window
// (PresentPanel) that TitlePanelTitleImg opens with InitPresentPanel.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The steps the buttons send to GotoTutorial.</summary>
	static readonly int[] sGuideSteps = { 0, 2, 4, 6, 8, 10, 12, 16, 18, 20, 22, 26, 28, 30, 32, 34, 36, 38, 40, 46, 48, 50 };

	/// <summary>The scripts whose guide field the scene wires. CharShopPanelUpgradeBtn,
	/// FriendShopPanelUpgradeBtn and FriendShopPanelSelectBtn find "ToturialPanel" by name themselves.</summary>
	static readonly System.Type[] sGuided = { typeof(UIState), typeof(TitlePanelTitleImg), typeof(StartBtnEvent), typeof(StatePanelSelectBtn),
		typeof(StatePanelCharSelectBtn), typeof(ItemBtn), typeof(BuyBtn), typeof(CharLevelUpPanelLevelUpBtn), typeof(FriendLevelUpPanelBuyBtn),
		typeof(FriendLevelUpPanelMoneyBtn), typeof(InforMsgPanelBtn), typeof(AddCash), typeof(CashPurchasePanelBuyBtn), typeof(EventPanelAwardBtn),
		typeof(ClosePopupBtn) };

	static void HomeTutorial(UIState ui)
	{
		string p = Popup + "/ToturialPanel";
		ToturialPanel tp = Get<ToturialPanel>(p);
		tp.steps = new GameObject[51];
		foreach (int s in sGuideSteps)
		{
			GameObject st = Obj(p + "/Step" + s, typeof(UISprite));
			st.GetComponent<UISprite>().spriteName = "TutorialHand";
			st.SetActive(false);
			tp.steps[s] = st;
		}
		tp.toastLbl = Label(p + "/ToastLbl");
		tp.toastLbl.gameObject.SetActive(false);
		ui.toturial = tp.gameObject;

		List<GameObject> all = new List<GameObject>(sMade.Values);
		foreach (GameObject pf in sPrefabs) foreach (Transform t in pf.GetComponentsInChildren<Transform>(true)) all.Add(t.gameObject);
		foreach (GameObject go in all)
			foreach (System.Type type in sGuided)
				foreach (Component c in go.GetComponents(type))
				{
					// the close buttons of the two level-up panels only (steps 10 and 46)
					if (c is ClosePopupBtn && go.transform.parent.name != "CharLevelUpPanel" && go.transform.parent.name != "FriendLevelUpPanel") continue;
					FieldInfo f = type.GetField("toturial") ?? type.GetField("tutorial");
					if ((GameObject)f.GetValue(c) == null) f.SetValue(c, tp.gameObject);
				}

		string g = Popup + "/PresentPanel";
		GameObject present = Obj(g, typeof(TitlePresentPanel));
		Tween(present, null, null);
		present.GetComponent<TweenPosition>().from = new Vector3(0, 800, 0);
		present.transform.localPosition = new Vector3(0, 800, 0);
		Obj(g + "/PresentImg", typeof(UISprite)).GetComponent<UISprite>().spriteName = "PresentImg";
		UIButtonTween close = Button(g + "/CloseBtn", typeof(UIButtonTween)).GetComponent<UIButtonTween>();
		close.tweenTarget = present;
		close.playDirection = AnimationOrTween.Direction.Reverse;
	}
}
