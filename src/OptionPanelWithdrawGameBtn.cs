/*
 * A click quits the game at once with no confirmation popup: OnYes sets MyInfo.gbGameQuit and then
 * calls Application.Quit.
 */
using UnityEngine;

public class OptionPanelWithdrawGameBtn : MonoBehaviour {
	[HideInInspector]
	public PacketProcess packetProcess;
	
	public OptionPanelWithdrawGameBtn()
	{
		
	}	
	
	public void Awake()
	{	
		packetProcess = (PacketProcess)FindObjectOfType(typeof(PacketProcess));	
	}
	
	public void OnClick()
	{	
		OnYes();
	}
	
	public void OnYes()
	{
		MyInfo.gbGameQuit = true;
		Application.Quit();
	}
}
