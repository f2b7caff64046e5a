/*
 * Describes one shop item by type id, name, description and two sprite names. The constructor
 * starts the type at none and every string empty. SetInfo copies all five fields from another
 * instance.
 */
using System;
using UnityEngine;

[Serializable]
public class ScriptItemInfo
{
	public int mType;			// 타입
	public String mName;				// 이름
	public String mDesc;				// 설명 ?
	public String mIconSpriteName;		// Icon Texture ?
	public String mBigIconSpriteName;	// item 창의 큰 그림 ?

	public ScriptItemInfo()
	{
		mType = (int)EItemType.EIT_None;
		mName = System.String.Empty;
		mDesc = System.String.Empty;
		mIconSpriteName = System.String.Empty;
		mBigIconSpriteName = System.String.Empty;
	}
	/// <summary>
	/// The strings are shared with info by reference, not duplicated.
	/// </summary>
	public virtual void SetInfo(ScriptItemInfo info)
	{
		mType = info.mType;
		mName = info.mName;
		mDesc = info.mDesc;
		mIconSpriteName = info.mIconSpriteName;
		mBigIconSpriteName = info.mBigIconSpriteName;
	}
}
