using UnityEngine;
using System.Collections;

/// <summary>
/// The home screen's guide (the object "ToturialPanel"). The buttons on its way send it the step
/// they reached (GotoTutorial, even numbers 0 to 50), the buttons still locked a toast (ShowToast),
/// the start button the end of the guide (IsTutorial) and the start of a run (OnEvent). While it
/// teaches, LogMsgPanel.IsTeaching is on, which the buttons test before they send the next step.
/// </summary>
[System.Serializable]
public class ToturialPanel : MonoBehaviour
{
	/// <summary>
	/// The pointer shown at each step, indexed by the step number; numbers no button sends stay
	/// empty.
	/// </summary>
	public GameObject[] steps;
	public UILabel toastLbl;
	
	private int toastCount;
	
	public virtual void GotoTutorial(int step)
	{
		LogMsgPanel.IsTeaching = true;
		
		// Step 20 is the weapon upgrade, which ItemBtnScr keeps locked until CanUpGradeWeapon is 1.
		// Step 28 opens the shop items and the first run, which StartBtnEvent closes (FirstTeach 1
		// to 2) when that run starts.
		if (step == 20)
			PlayerPrefs.SetInt("CanUpGradeWeapon", 1);
		if (step == 28)
			PlayerPrefs.SetInt("FirstTeach", 1);
		
		for (int i = 0; i < steps.Length; i++)
		{
			if (steps[i] != null)
				steps[i].SetActive(i == step);
		}
	}
	
	/// <summary>
	/// Teaching goes on until both parts are done, FirstTeach 2 and NeedTeach 3, as
	/// EventPanelAwardBtn reads them; then the pointer goes.
	/// </summary>
	public virtual void IsTutorial()
	{
		LogMsgPanel.IsTeaching = PlayerPrefs.GetInt("FirstTeach") != 2 || PlayerPrefs.GetInt("NeedTeach", 0) != 3;
		
		if (LogMsgPanel.IsTeaching == false)
		{
			for (int i = 0; i < steps.Length; i++)
			{
				if (steps[i] != null)
					steps[i].SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Shows the text for two seconds; a newer toast replaces it and keeps its own two seconds.
	/// </summary>
	public virtual IEnumerator ShowToast(string text)
	{
		int count = ++toastCount;
		toastLbl.text = text;
		toastLbl.gameObject.SetActive(true);
		
		yield return new WaitForSeconds(2.0f);
		
		if (count == toastCount)
			toastLbl.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Game events for the analytics SDK (the "Talkingdata" glue), one message per name.
	/// </summary>
	public virtual void OnEvent(string[] names)
	{
		GameObject talkingData = GameObject.Find("Talkingdata");
		if (talkingData == null)
			return;
		
		for (int i = 0; i < names.Length; i++)
			talkingData.SendMessage("OnEvent", names[i], SendMessageOptions.DontRequireReceiver);
	}
}
