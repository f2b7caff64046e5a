/*
 * Every frame reads the count of one inventory item. A nonzero count shows token1 with the count,
 * using a smaller label scale from 100 upward; zero shows token2 instead.
 */
using UnityEngine;

[System.Serializable]
public class ChooseButton : MonoBehaviour 
{
	public GameObject token1;
	public GameObject token2;
	public UILabel UIlabel;
	[HideInInspector]
	public int temp;
	
	public virtual void Start () 
	{
	
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		temp = MyInfo.gItemInventory.GetItemCnt(196614);
		if(temp != 0)
		{
			token1.SetActive(true);
			token2.SetActive(false);

			if (temp >= 100)
				UIlabel.transform.localScale = new Vector3(30, 30, 1);
			else
				UIlabel.transform.localScale = new Vector3(40, 40, 1);
				
			UIlabel.text = temp.ToString ();
		}
		else
		{
			token1.SetActive(false);
			token2.SetActive(true);
		}
	}
	
}
