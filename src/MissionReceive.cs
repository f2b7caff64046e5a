/*
 * Claims a mission's reward when clicked. SetInfo must be called first; OnClick then adds each
 * cash, money or coin award to the user, resets the random mission slot the ID belongs to, and
 * logs a transaction.
 */
using UnityEngine;

/// <summary>
/// 내용을 확인하고 완료처리를 하는 버튼 
/// </summary>
[System.Serializable]
public class MissionReceive : MonoBehaviour
{
    [HideInInspector]
	public	MissionInfo missionInfo;
	
	// Use this for initialization
	public virtual void Start ()
	{
	}

	public virtual void SetInfo(MissionInfo _missionInfo)
	{
		missionInfo		= _missionInfo;

	}

	public virtual void OnClick ()
	{
		// With no mission set, a click does nothing.
		if(null != missionInfo)
		{
			// 사용자 정보 수정 
			for(int i = 0 ; i < missionInfo.mAward.Length ; i++)
			{
                // 캐쉬
                 if(missionInfo.mAward[i].mType == 3)
                {
                    // Only cash, money and coin awards are granted here; other award types, such
                    // as items, are skipped.
                    MyInfo.gUserInfo.AddCash(missionInfo.mAward[i].mValue);                    
                }
                else if(missionInfo.mAward[i].mType == 1)
                {
                    MyInfo.gUserInfo.AddMoney(missionInfo.mAward[i].mValue);                    
                }
                else if(missionInfo.mAward[i].mType == (int)EAwardType.eAT_Coin)
                {
                    MyInfo.gUserInfo.AddCoin(missionInfo.mAward[i].mValue);
                }
			}


            // IDs map to the three slots MissionPanel draws: 1–2, 3–5 and 6–9. Claiming ID 4, for
            // example, draws a new boss-slot ID from 3 to 5 and zeroes that slot's counters, so
            // the next offline mission board shows a fresh mission at 0%.
            if(missionInfo.mID <= 2)
            {
                PlayerPrefs.SetInt("MissionDistanceNumber", Random.Range(1, 3));
                PlayerPrefs.SetInt("mDistanceCount", 0);
            }
            else if(missionInfo.mID <= 5 && missionInfo.mID >= 3)
            {
                PlayerPrefs.SetInt("MissionBoosNumber", Random.Range(3, 6));
                PlayerPrefs.SetInt("mBossSuccessCount", 0);
                PlayerPrefs.SetInt("mItemRunsh", 0);
            }
            else if(missionInfo.mID <= 9 && missionInfo.mID >= 6)
            {
                PlayerPrefs.SetInt("MissionItemNumber", Random.Range(6, 10));
                PlayerPrefs.SetInt("mItemSlow", 0);
                PlayerPrefs.SetInt("mItemMeteo", 0);
                PlayerPrefs.SetInt("mItemChange", 0);
            }

            // Only slot missions are logged, with code mID + 32, so ID 4 logs 36.
            if(missionInfo.mID < 10)
                TransactionInfo.AddTransactionInfo(missionInfo.mID + 32);
		}
	}
}
