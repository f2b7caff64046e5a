/*
 * Puts the reward text in WordLabel and deactivates the js object when the gift is accepted.
 */
using UnityEngine;

[System.Serializable]
public class DailyGiftPanel : MonoBehaviour
{
	public GameObject js;

     public UILabel WordLabel;
	 
    public void GiftAccept ()
    {	
        js.SetActiveRecursively(false);	
    }
    public void SetLabelWorld (string Word)
    {
        WordLabel.text = Word;
    }
}
