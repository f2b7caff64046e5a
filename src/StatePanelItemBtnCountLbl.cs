/*
 * Writes the value into the sibling UILabel ("#0", so 0 shows "0") and replays its Animation from
 * the start. OnAnimationEnd disables the Animation until the next SetInfo.
 */
using UnityEngine;

[System.Serializable]
public class StatePanelItemBtnCountLbl : MonoBehaviour
{
	public virtual void  SetInfo ( int value  )  {
		UILabel lbl = GetComponent("UILabel") as UILabel;
		lbl.text = value.ToString("#0");
		
		Animation anim = GetComponent("Animation") as Animation;
		anim.enabled = true;
		anim.Stop();
		anim.Play();
	}
	
	public virtual void  OnAnimationEnd (  )  {
		Animation anim = GetComponent("Animation") as Animation;
		anim.enabled = false;
	}
}
