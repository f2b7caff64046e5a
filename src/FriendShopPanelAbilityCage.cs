/*
 * Turns raw friend parameters into values for child gauge bars and sets gauge labels and decimal
 * places by friend type. Each Set* stat method scales its raw value and stores it, without using
 * maxValue. The style methods show or hide the three bars and push the stored values. UpdateInfo
 * only relabels, and SetInfo writes two values straight into the first two gauges.
 */
using UnityEngine;
using System;

[System.Serializable]
public class FriendShopPanelAbilityCage : MonoBehaviour
{
	/// <summary>
	/// Style methods index 0 to 2, so three entries are needed.
	/// </summary>
	public GameObject[] gageBarObj;
	
	[HideInInspector]
	public int localFriendType;
	[HideInInspector]
	public float localCoolTime;
	[HideInInspector]
	public float localRushCnt;
	[HideInInspector]
	public float localRushDamage;
	[HideInInspector]
	public float localShotDamage;
	[HideInInspector]
	public float localShotDelay;
	[HideInInspector]
	public float localAttackPower;
	[HideInInspector]
	public float localAttackSpeed;
	
	public virtual void SetFriendType(int friendType)
	{
		localFriendType = friendType;
		UpdateInfo();
	}
	
	public virtual void SetCoolTime(float value, float maxValue)
	{
		// Cool time is scaled by 10/25; for example, 12.5 becomes 5.
		localCoolTime = value / 25 * 10;
	}
	
	public virtual void SetRushCnt(float value, float maxValue)
	{
		// Rush count is stored unscaled.
		localRushCnt = value;
	}

	public virtual void SetRushDamage(float value, float maxValue)
	{
		// For example, damage 60 becomes 5.
		localRushDamage = value / 120 * 10; // raccoon level max damage = 120
	}
	
	public virtual void SetShotDamage(float value, float maxValue)
	{
		// For example, damage 75 becomes 5.
		localShotDamage = value / 150 * 10; // bird level max damage = 150
	}
	
	public virtual void SetShotDelay(float value, float maxValue)
	{
		// The scale is inverted so that shorter delays score higher: 1.5 gives 7.5, 6 gives 0, and
		// anything above 6 goes negative.
		localShotDelay = (6f-value) / 6f * 10; // dragon level max shot_delay = 6
	}
	
	/// <summary>
	/// Style A shows all three bars: cool time, rush count and rush damage.
	/// </summary>
	public virtual void SetAStyle()
	{
		gageBarObj[0].SetActive(true);
		gageBarObj[1].SetActive(true);
		gageBarObj[2].SetActive(true);
		
		gageBarObj[0].GetComponentInChildren<UILabel>().text = "冷却时间";
		gageBarObj[0].GetComponentInChildren<UIGageBar>().SetDecimalPoint(1);
		gageBarObj[0].GetComponentInChildren<UIGageBar>().SetValue(localCoolTime);
		
		gageBarObj[1].GetComponentInChildren<UILabel>().text = "冲突次数";
		gageBarObj[1].GetComponentInChildren<UIGageBar>().SetDecimalPoint(0);
		gageBarObj[1].GetComponentInChildren<UIGageBar>().SetValue(localRushCnt);
		
		gageBarObj[2].GetComponentInChildren<UILabel>().text = "攻击力";
		gageBarObj[2].GetComponentInChildren<UIGageBar>().SetDecimalPoint(0);
		gageBarObj[2].GetComponentInChildren<UIGageBar>().SetValue(localRushDamage);
	}
	
	public virtual void SetBStyle()
	{
		gageBarObj[0].SetActive(true);
		gageBarObj[1].SetActive(true);
		gageBarObj[2].SetActive(false);
		
		gageBarObj[0].GetComponentInChildren<UILabel>().text = "冷却时间";
		gageBarObj[0].GetComponentInChildren<UIGageBar>().SetDecimalPoint(1);
		gageBarObj[0].GetComponentInChildren<UIGageBar>().SetValue(localCoolTime);
		
		gageBarObj[1].GetComponentInChildren<UILabel>().text = "冲突次数";
		gageBarObj[1].GetComponentInChildren<UIGageBar>().SetDecimalPoint(0);
		gageBarObj[1].GetComponentInChildren<UIGageBar>().SetValue(localRushCnt);
	}
	
	/// <summary>
	/// Style C shows only the middle bar, carrying cool time.
	/// </summary>
	public virtual void SetCStyle()
	{
		gageBarObj[0].SetActive(false);
		gageBarObj[1].SetActive(true);
		gageBarObj[2].SetActive(false);
		
		gageBarObj[1].GetComponentInChildren<UILabel>().text = "冷却时间";
		gageBarObj[1].GetComponentInChildren<UIGageBar>().SetDecimalPoint(1);
		gageBarObj[1].GetComponentInChildren<UIGageBar>().SetValue(localCoolTime);
	}
	
	public virtual void SetDStyle()
	{
		gageBarObj[0].SetActive(true);
		gageBarObj[1].SetActive(true);
		gageBarObj[2].SetActive(false);
		
		gageBarObj[0].GetComponentInChildren<UILabel>().text = "攻击力";
		gageBarObj[0].GetComponentInChildren<UIGageBar>().SetDecimalPoint(0);
		gageBarObj[0].GetComponentInChildren<UIGageBar>().SetValue(localShotDamage);
		
		gageBarObj[1].GetComponentInChildren<UILabel>().text = "攻击速度";
		gageBarObj[1].GetComponentInChildren<UIGageBar>().SetDecimalPoint(1);
		gageBarObj[1].GetComponentInChildren<UIGageBar>().SetValue(localShotDelay);
	}
	
	public virtual void SetEStyle()
	{
		gageBarObj[0].SetActive(true);
		gageBarObj[1].SetActive(true);
		gageBarObj[2].SetActive(false);
		
		gageBarObj[0].GetComponentInChildren<UILabel>().text = "冷却时间";
		gageBarObj[1].GetComponentInChildren<UIGageBar>().SetDecimalPoint(1);
		gageBarObj[0].GetComponentInChildren<UIGageBar>().SetValue(localCoolTime);
		
		gageBarObj[1].GetComponentInChildren<UILabel>().text = "攻击速度";
		gageBarObj[1].GetComponentInChildren<UIGageBar>().SetDecimalPoint(1);
		gageBarObj[1].GetComponentInChildren<UIGageBar>().SetValue(localShotDelay);
	}
	
	/// <summary>
	/// GetComponentsInChildren skips inactive objects, so bars hidden by a style method are not
	/// found and the remaining ones shift down in index. The first gauge found takes the first
	/// label set, and every later gauge takes the second. Types not listed keep their current
	/// label.
	/// </summary>
	public virtual void UpdateInfo()
	{
		Component[] gages = GetComponentsInChildren(typeof(UIGageBar));
		UIGageBar gage;
		for(int i=0; i<gages.Length; i++)
		{
	        gage = gages[i] as UIGageBar;
			
			if(0 == i) {
				switch(localFriendType)
				{
					case 65554:
					case 65537:
					case 65538:
					case 65539:
					case 65540:
					case 65541:
					case 65542:
						gage.GetComponentInChildren<UILabel>().text = "攻击力";
						gage.SetDecimalPoint(0);
						break;
					case 65543:
					case 65544:
					case 65545:
						gage.GetComponentInChildren<UILabel>().text = "防御次数";
						gage.SetDecimalPoint(0);
						break;
					case 65552:
						gage.GetComponentInChildren<UILabel>().text = "转换率";
						gage.SetDecimalPoint(0);
						break;
					case 65553:
						gage.GetComponentInChildren<UILabel>().text = "效果";
						gage.SetDecimalPoint(0);
						break;
				}
			} else {
				switch(localFriendType)
				{
					case 65537:
					case 65538:
						gage.GetComponentInChildren<UILabel>().text = "攻击次数";
						gage.SetDecimalPoint(0);
						break;
					case 65553:
					case 65539:
						gage.GetComponentInChildren<UILabel>().text = "攻击范围";
						gage.SetDecimalPoint(1);
						break;
					case 65540:
					case 65541:
					case 65542:
						gage.GetComponentInChildren<UILabel>().text = "攻击速度";
						gage.SetDecimalPoint(1);
						break;
					case 65554:
					case 65543:
					case 65544:
					case 65545:
						gage.GetComponentInChildren<UILabel>().text = "冷却时间";
						gage.SetDecimalPoint(1);
						break;
					case 65552:
						gage.GetComponentInChildren<UILabel>().text = "攻击速度";
						gage.SetDecimalPoint(1);
						break;
				}
			}
		}
	}
	
    /// <summary>
    /// Values are written unscaled and unstored by the Set* stat methods. The first gauge gets
    /// attackPower, the second attackSpeed, and any further gauges are left alone.
    /// </summary>
    public virtual void SetInfo(float attackPower, float attackSpeed, eFriendType type)
    {
		localAttackPower = attackPower;
		localAttackSpeed = attackSpeed;
		
		Component[] gages = GetComponentsInChildren(typeof(UIGageBar));
        UIGageBar gage;
		// SetFriendType runs before the values are written, so labels already match the new type.
		SetFriendType((int)type);
		for(int i=0; i<gages.Length; i++)
        {
	        gage = gages[i] as UIGageBar;

            switch(i)
            {
                case 0:
                    gage.SetValue(attackPower);
                    break;
                case 1:
                    gage.SetValue(attackSpeed);
					break;
            }
        }
    }
}
