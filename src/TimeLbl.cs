/*
 * Counts down to the next coin refill, adding one coin through MyInfo.gUserInfo each time
 * Define.COIN_REFRESH_TIME_SECOND elapses. It shows the remaining time as minutes and seconds on
 * the UILabel of the same object.
 */
using UnityEngine;

[System.Serializable]
public class TimeLbl : MonoBehaviour  
{
	[HideInInspector]
	public float	initRefreshTimeSecond;	
	[HideInInspector]
	public float	nextTimeSecond;	
	[HideInInspector]
	public UILabel	timeLbl; 
	[HideInInspector]
	public int		beforeSecond;
	[HideInInspector]
	public int		intSecond;
	
	public new void Awake() 
	{		
		initRefreshTimeSecond	= Define.COIN_REFRESH_TIME_SECOND;			
		// The first refill is due one full interval after Awake.
		nextTimeSecond	= Time.time + initRefreshTimeSecond;
		
		intSecond	= 0;
		beforeSecond= 0;
		
		timeLbl	= (UILabel)GetComponent<UILabel>();  
	}
	
	public void Update ()
	{
		// 대시 시간 지나면 대시 추가
		if( nextTimeSecond <= Time.time)
		{			
			nextTimeSecond	= Time.time + initRefreshTimeSecond;			
			beforeSecond	= 0;
			
			MyInfo.gUserInfo.AddCoin( 1);
			SystemLog.AddLog(string.Format("补充一只靴子."));
		}
		
		// 시간 갱신
		intSecond	= (int)(nextTimeSecond - Time.time);
		// The label is rewritten only when at least one whole second has passed since the last
		// write, or when beforeSecond is 0, which also holds at the start and after each refill.
		if( 0 == beforeSecond ||
			(beforeSecond - intSecond) >= 1)
		{
			beforeSecond= intSecond;			
			timeLbl.text= string.Format( "{0:00}:{1:00}", intSecond / 60, intSecond % 60);
		}		
	}
}
