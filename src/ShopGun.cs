/*
 * Run stops the current gun, maps weaponType 1–5 to gunList[0..4], then initialises bullets for
 * weaponLevel and runs that gun. Any other type keeps the previous curGun.
 */
using UnityEngine;

[System.Serializable]
public class ShopGun : MonoBehaviour {
	
	public Gun[] gunList;
	
	public Gun curGun;
	
	
	
	public virtual void Run ( int weaponType, int weaponLevel  )
	{
		Stop ();
		
		switch (weaponType)
		{
			case 1 : curGun = gunList[0];		break;
			case 2 : curGun = gunList[1];		break;
			case 3 : curGun = gunList[2];		break;
			case 4 : curGun = gunList[3];		break;
			case 5 : curGun = gunList[4];		break;
		}
		
		if ( null != curGun )
		{
			curGun.BulletInit ( weaponLevel );
			curGun.Run ();
		}
	}
	
	
	public virtual void Stop ()
	{
		if ( null != curGun )
		{
			curGun.Stop ();
		}
	}
}
