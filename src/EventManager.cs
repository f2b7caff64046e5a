/*
 * Runs one timed in-game event at a time, chosen by an integer type: coin rush rows, a coin box,
 * one of four bosses, or a time-attack enemy wave. InitEventInfo must be called first. It runs the
 * type's Init method, loads lengths from GameSceneInfo.EventInfoTable and sets isInit. After that,
 * Update dispatches to the type's Update method each frame, then advances the shared progress
 * counter eventNow by seconds or by decrypted play distance. Every type compares eventNow against
 * the same eventPre and eventFinish marks to decide when to spawn and when to resolve, and once
 * eventNow passes eventLegnth the game manager receives FinishEvent.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class EventManager : MonoBehaviour
{
	public GameObject	gameManager;	
	/// <summary>
	/// Selects the branch in Update: 0 coin rush, 1 coin box, 2 to 5 the bosses, 6 time attack; any
	/// other value runs no branch but still advances eventNow.
	/// </summary>
	public int eventType;
	public bool	isInit;
	public bool	isFinish;
	
	public float eventNow;							//	현재 스테이지까지의 누적 거리 or 시간
	public bool eventIsTime;						//	거리인지 시간인지 판단
	public float eventLegnth;						//  이벤트 총 길이(거리 or 시간)
	public float eventPre;							//  이벤트 전조증상 끝지점
	public float eventFinish;						//  이벤트 완료 지점

	public bool eventIsPre;							//  이벤트 전조증상 실행판단
	public bool eventIsFinish;						//  이벤트 완료
	public bool eventIsClear;						//  이벤트 성공판단함수(보스몹에서 쓰임)
	public Transform[] spawnPoint;
	public Transform mainPoint;
	public Transform bossAppearPoint;   			//	보스가 나오는 포인트
	
	public GameObject player;
	/// <summary>
	/// Remaining-span ratio that the boss updates send to the game manager.
	/// </summary>
	public float gage;
	
	public RecordManager recordManager;


	/// CoinRush
	public GameObject itemCoinBronze;               //	전조증상으로 타일 locate 끝나는부분에 동전 생성하는 부분에서 쓰임
	public GameObject itemCoinSilver;               //	전조증상으로 타일 locate 끝나는부분에 동전 생성하는 부분에서 쓰임
	public GameObject itemCoinGold;               	//	전조증상으로 타일 locate 끝나는부분에 동전 생성하는 부분에서 쓰임
	public float coinRushDist = 5.0f;               //  순서대로 동전이 세트로 생성되는 거리		
	/// <summary>
	/// Distance gathered since the last coin row; the remainder past coinRushDist is kept so rows
	/// stay evenly spaced.
	/// </summary>
	public float coinNowDist;
	public int coinSpawnCount;                      //  한줄씩 생성되는 동전들의 카운트 	//코인생성될때 다섯줄마다 Locate 재배치됨
	public int[] coinSlot;                          //	코인러쉬에서 코인타일의 동전생성 타입	//5개 연결된 블럭에 동전생성 순서 슬롯

	
	/// CoinBox
	public GameObject coinBox;						//	박스를 언제부터 부수는지 전조증상 조건을 다는 부분에서 쓰임
	/// <summary>
	/// The single live coin box; a new one is stored when the pre mark is passed, and it is
	/// destroyed at the finish mark.
	/// </summary>
	public GameObject coinBoxClone;

	/// etc
	public GameObject enemyDieEffect;				//	적군이 나올때 연기 생성함수에서 쓰임
	/// BossQueen
	public GameObject bossQueen;					//	BossQueen에서 쓰임
	/// BossRabbit
	public GameObject bossRabbit;					//	BossRabbit에서 쓰임
	/// BossKing
	public GameObject bossKing;						//	BossKing에서 쓰임
	/// BossWorm
	public GameObject bossWorm;						//	BossWorm에서 쓰임


	/// timeAttack
	public int waveMax = 3;							//	방해물들 몹갯수
	public int waveNow;								//	시간공격중 현재wave가 어딘지 체크
	public float waveTime = 3.0f;					//	몹소환텀
	public int waveType;							//	timeAttack간 몹타입 선정
	public float enemyTime = 0.25f;					//	몹끼리 생성간격
	public float enemyNowTime;						//  몹끼리 생성 현재 경과 시간
	public float nowTime;							//  몹소환
	public int enemyMax = 7;						//  총 몹 숫자
	public int nowCount;							//  현재 특정wave에 나온 총 몹 숫자
	/// <summary>
	/// Indexed by waveType, which is clamped to 0..3, so at least four entries are needed.
	/// </summary>
	public GameObject[] hatEnemys;					//  각각의 wayType에 따른 방해물들
	
	public virtual void Awake()
	{
		// Only logs; later SendMessage calls on gameManager depend on this reference.
		if(gameManager == null)			Debug.LogError("EventManager::Awake - GameManager is null");		
		
		coinBoxClone = null;
		// coinSlot must already hold at least five entries; the start layout is one gold (3), one
		// silver (2), one bronze (1) and two empty lanes (0), which SuffleCoinSlot then permutes.
		coinSlot[0] = 3;
		coinSlot[1] = 2;
		coinSlot[2] = 1;
		coinSlot[3] = 0;
		coinSlot[4] = 0;
	}

	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		// Nothing runs before InitEventInfo or after FinishEvent.
		if(!isInit || isFinish == true)
			return;
		
		
		// Each branch sees eventNow from the previous frame, since the counter is advanced only
		// after the dispatch.
		switch (eventType)
		{		
		case 0:		UpdateCoinRush();			break;
		case 1:		UpdateCoinBox();			break;
		case 2:		UpdateBossQueen();			break;
		case 3:		UpdateBossRabbit();			break;
		case 4:		UpdateBossKing();			break;
		case 5:		UpdateBossWorm();			break;
		case 6:		UpdateTimeAttack();			break;
		}
		
		// Distance-based events read the per-frame distance through JTool.DecryptFloat, the same
		// source SpawnCoin uses.
		if(eventIsTime == true)		eventNow += Time.deltaTime;
		else						eventNow += JTool.DecryptFloat(GameSceneInfo.PlayDistanceDelta);
		
		// The test is strict, so an event lasts until the counter overshoots eventLegnth;
		// FinishEvent clears isInit, so this fires once.
		if(eventNow > eventLegnth)
			FinishEvent();
	}

	public virtual void InitEventInfo(int selectedEventType)
	{
		// The type's Init runs before eventType is set and before the table is read, so Init
		// methods cannot use the new lengths.
		switch (selectedEventType)
		{		
		case 0:		InitCoinRush();								break;
        case 1:		InitCoinBox();								break;
        case 2:		InitBossQueen();							break;
        case 3:		InitBossRabbit();							break;
        case 4:		InitBossKing();								break;
        case 5:		InitBossWorm();								break;
        case 6:		InitTimeAttack();							break;
		}
		
		
		eventType	= selectedEventType;
		isInit		= true;
		isFinish 	= false;
		
		if(GameSceneInfo.EventInfoTable[eventType] == null)
		{
			Debug.LogError("EventManager::InitEventInfo - EventInfoTable is null");		
			// On this path eventNow and the length fields keep their previous values.
			gameManager.SendMessage("FinishEvent");
		}
		else
		{
			eventIsTime 	= GameSceneInfo.EventInfoTable[eventType].isTime;
			eventLegnth 	= GameSceneInfo.EventInfoTable[eventType].length;
			eventPre		= GameSceneInfo.EventInfoTable[eventType].pre;
			eventFinish		= GameSceneInfo.EventInfoTable[eventType].finish;
			
			
			// The bonus stretches only the active span between eventPre and eventFinish, and
			// shifts eventFinish and eventLegnth by the same amount, so the tail after the finish
			// mark keeps its length. Example: length 120, pre 20, finish 100 and bonus 10 give
			// (100 - 20) * 0.1 = 8, so finish becomes 108 and length 128.
			float extLength = 0;
			// Types 0 and 1 use the event bonus percentage and types 2 to 5 the boss one; type 6
			// gets no extension.
			if(selectedEventType >= 0 && selectedEventType <= 1)
			{
				if(GameSceneInfo.SA_ExtDistanceBonusEvent > 0)
				{
					extLength = eventLegnth - eventPre - (eventLegnth - eventFinish);
					extLength *= GameSceneInfo.SA_ExtDistanceBonusEvent * 0.01f;
					eventLegnth += extLength;
					eventFinish += extLength;
				}	
			}
			else if(selectedEventType >= 2 && selectedEventType <= 5)
			{
				if(GameSceneInfo.SA_ExtDistanceBoss > 0)
				{
					extLength = eventLegnth - eventPre - (eventLegnth - eventFinish);
					extLength *= GameSceneInfo.SA_ExtDistanceBoss * 0.01f;
					eventLegnth += extLength;
					eventFinish += extLength;
				}	
			}

			
			// This is the only reset, so the counter starts from zero for each new event.
			eventNow = 0;
		}	
	}
	
	public virtual void FinishEvent()
	{
		// The flags are set before notifying the game manager, so a handler that calls
		// InitEventInfo synchronously leaves the new event's flags in place.
		isInit	= false;
		isFinish	= true;
        gameManager.SendMessage("FinishEvent");
	}
	
	public virtual void PreFinishEvent()
	{
		// Skips ahead to the finish mark. The next frame's advance pushes eventNow past it, so the
		// current type's resolve branch runs on the frame after that, and the tail up to
		// eventLegnth still plays out.
		eventNow = eventFinish;
	}	
	
	public virtual void InitCoinRush()
	{
		coinNowDist = 0;
		coinSpawnCount = 0;
		eventIsFinish = false;
		
		// Three random swaps vary the lane layout from the previous rush.
		SuffleCoinSlotCount(3);
		recordManager.EventCoinRush();
	}
	
	public virtual void SuffleCoinSlotCount(int count)
	{
		for(int i = 0; i < count; i++)
			SuffleCoinSlot();
	}

	public virtual void SuffleCoinSlot()
	{
		// The integer Range excludes 5, so values are -1..4. The clamp maps -1 to 0, which gives
		// lane 0 twice the chance of each other lane.
		int n = UnityEngine.Random.Range(-1, 5);
		int m = UnityEngine.Random.Range(-1, 5);

		if(n < 0)	n = 0;
		if(n > 4)	n = 4;
		
		if(m < 0)	m = 0;
		if(m > 4)	m = 4;
		
		// m is redrawn until it differs from n, so each call swaps two distinct lanes.
		while(n == m)
		{
			m = UnityEngine.Random.Range(-1, 5);
			if(m < 0)	m = 0;
			if(m > 4)	m = 4;
		}
		
		int aux = coinSlot[n];
		coinSlot[n] = coinSlot[m];
		coinSlot[m] = aux;
	}
	
	public virtual void UpdateCoinRush()
	{
		// Rows spawn only strictly between the pre and finish marks.
		if(eventNow > eventPre && eventNow < eventFinish)
		{
			SpawnCoin();
		}
	}
	
	public virtual void SpawnCoin()
	{
		coinNowDist += JTool.DecryptFloat(GameSceneInfo.PlayDistanceDelta);
		
		// Example with coinRushDist 5 and 2 units per frame: the totals run 2, 4, 6, so a row
		// spawns on the third frame and 1 is carried toward the next.
		if(coinNowDist > coinRushDist)
		{
			coinNowDist -= coinRushDist;
			coinSpawnCount++;
			// One coin per lane; spawnPoint needs at least five entries, matching coinSlot.
			for(int i = 0; i < 5; i++) {
				SpawnCoinSub(coinSlot[i], spawnPoint[i].position);
			}
		}
		
		// The lanes are reshuffled after every five rows, so the pattern changes in blocks of five
		// rows.
		if(coinSpawnCount >= 5)
		{
			coinSpawnCount -= 5;
			SuffleCoinSlotCount(3);
		}		
	}
	
	public virtual void SpawnCoinSub(int coinType, Vector3 point)
	{
		GameObject newObj = null;
		// Type 0, or any other value, spawns nothing and leaves that lane empty.
		switch(coinType)
		{
		case 3:		newObj = (GameObject)Instantiate(itemCoinGold, point, Quaternion.identity);		break;
		case 2:		newObj = (GameObject)Instantiate(itemCoinSilver, point, Quaternion.identity);	break;
		case 1:		newObj = (GameObject)Instantiate(itemCoinBronze, point, Quaternion.identity);	break;
		}
		
		if(newObj != null)
		{
			newObj.SendMessage("AllowMove", false);
			newObj.SendMessage("SetJumpPos", new Vector3(0, 0, 0));
		}
	}
	
	public virtual void InitCoinBox()
	{
		eventIsPre = false;
		eventIsFinish = false;
		eventIsClear = false;
		recordManager.EventCoinBox();
	}
	
	public virtual void UpdateCoinBox()
	{
		// The eventIsPre flag makes the box spawn once; because of the else-if, the resolve check
		// waits for a later frame.
		if(eventNow > eventPre && !eventIsPre)
		{
			eventIsPre = true;			
			
			// The float Range includes both ends, so the box lands anywhere from -4 to 4 on x
			// along the mainPoint line.
			float nPosX = UnityEngine.Random.Range(-4.0f, 4.0f);
			Vector3 newPos = mainPoint.position;
			int coinType = 0;			//일반코인
			
			newPos.x = nPosX;
			coinBoxClone = (GameObject)Instantiate(coinBox, newPos, Quaternion.identity);
			coinBoxClone.SendMessage("SetCoinBoxType", coinType);
			
		
			StartCoroutine(SpawnEffect(newPos));	
		}
		else if(eventNow > eventFinish && !eventIsFinish)
		{
			eventIsFinish = true;
		
			if(coinBoxClone != null)
			{
				// eventIsClear is set from outside through SendEventResult; without that call the
				// event reports failure.
				if(eventIsClear == true)
					gameManager.SendMessage("EventMsgSuccess");
				else
					gameManager.SendMessage("EventMsgFail");
				
				
				StartCoroutine(SpawnEffect(coinBoxClone.transform.position));
				Destroy(coinBoxClone);
			}
			else
			{
				Debug.LogError("EventManager:: UpdateCoinBoxCrush - CoinBoxHit is null");
			}
		}
	}
	
	/// <summary>
	/// Spawns four smoke puffs 0.2 seconds apart; the offsets accumulate, placing them at
	/// (+1,+1,+3), (-1,+1.4,+3.1), (+0.2,+0.6,+3.0) and (-0.6,+0.9,+3.1) from the given point.
	/// </summary>
	public virtual System.Collections.IEnumerator SpawnEffect(Vector3 pos)
	{
		pos.x += 1.0f;
		pos.y += 1.0f;
		pos.z += 3.0f;
		Instantiate(enemyDieEffect, pos, Quaternion.identity);

		yield return new WaitForSeconds(0.2f);
		
		pos.x -= 2.0f;
		pos.y += 0.4f;
		pos.z += 0.1f;
		Instantiate(enemyDieEffect, pos, Quaternion.identity);

		yield return new WaitForSeconds(0.2f);
		
		pos.x += 1.2f;
		pos.y -= 0.8f;
		pos.z -= 0.1f;
		Instantiate(enemyDieEffect, pos, Quaternion.identity);

		yield return new WaitForSeconds(0.2f);
	
		pos.x -= 0.8f;
		pos.y += 0.3f;
		pos.z += 0.1f;
		Instantiate(enemyDieEffect, pos, Quaternion.identity);
		
	}
	
	public virtual void InitCoinBoxCrush()
	{
		eventIsPre = false;
		eventIsFinish = false;
	}
	
	public virtual void UpdateCoinBoxCrush()
	{
		if(eventNow > eventPre && !eventIsPre)
		{
			eventIsPre = true;			
			
			float nPosX = UnityEngine.Random.Range(-4.0f, 4.0f);
			// Uses box type 2 rather than the 0 used by UpdateCoinBox; otherwise the flow matches
			// UpdateCoinBox, minus the success or fail message.
			int coinType = 2;			//깨질수 있는코인
			Vector3 newPos = mainPoint.position;
			
			newPos.x = nPosX;
			coinBoxClone = (GameObject)Instantiate(coinBox, newPos, Quaternion.identity);
			coinBoxClone.SendMessage("SetCoinBoxType", coinType);
			
			StartCoroutine(SpawnEffect(newPos));
		}
		else if(eventNow > eventFinish && !eventIsFinish)
		{
			eventIsFinish = true;
			
			if(coinBoxClone != null)
			{
				StartCoroutine(SpawnEffect(coinBoxClone.transform.position));
				Destroy(coinBoxClone);				
			}
			else
			{
				Debug.LogError("EventManager:: UpdateCoinBoxCrush - coinBoxClone is null");
			}
		}
	}
	
	public virtual void InitBossQueen()
	{
		eventIsPre = false;
		eventIsFinish = false;
		eventIsClear = false;
	}
	
	public virtual void UpdateBossQueen()
	{
		if( eventNow > eventPre && !eventIsPre)
		{
			eventIsPre = true;			
			
			Instantiate(bossQueen, bossAppearPoint.transform.position, Quaternion.identity);
		}
		else if(eventNow > eventFinish && !eventIsFinish)
		{
			eventIsFinish = true;
			
			// The boss is found by the "Boss" tag rather than by a kept reference, so
			// EventFinished goes to whichever tagged object is returned.
			GameObject obj = GameObject.FindGameObjectWithTag("Boss");
			if(obj != null)
			{
				obj.SendMessage("EventFinished");
			}
		}
		
		if(eventIsFinish == false)
		{
			// Ratio of the span left before the finish mark, e.g. finish 100 and eventNow 40 give
			// 0.6; it is sent only until the finish branch sets eventIsFinish.
			gage = eventFinish - eventNow;
			
			if(gage > 0)
				gage = gage / eventFinish;
			
			gameManager.SendMessage("SetEventGage", gage);
		}
	}
	
	public virtual void InitBossRabbit()
	{
		eventIsPre = false;
		eventIsFinish = false;
		eventIsClear = false;
	}
	
	public virtual void UpdateBossRabbit()
	{
		if( eventNow > eventPre && !eventIsPre)
		{
			eventIsPre = true;			
			
			Instantiate(bossRabbit, bossAppearPoint.transform.position, Quaternion.identity);
		}
		else if(eventNow > eventFinish && !eventIsFinish)
		{
			eventIsFinish = true;
			
			GameObject obj = GameObject.FindGameObjectWithTag("Boss");
			if(obj != null)
			{
				obj.SendMessage("EventFinished");
			}
		}
		
		if(eventIsFinish == false)
		{
			gage = eventFinish - eventNow;
			
			if(gage > 0)
				gage = gage / eventFinish;
			
			gameManager.SendMessage("SetEventGage", gage);
		}
	}
	
	/// <summary>
	/// Called from outside to record whether the event was won; UpdateCoinBox reads it at the
	/// finish mark.
	/// </summary>
	public virtual void SendEventResult(bool flag)
	{
		eventIsClear = flag;
	}
		
	public virtual void InitBossKing()
	{
		eventIsPre = false;
		eventIsFinish = false;
		eventIsClear = false;
	}
	
	public virtual void UpdateBossKing()
	{
		if( eventNow > eventPre && !eventIsPre)
		{
			eventIsPre = true;			
			
			Instantiate(bossKing, bossAppearPoint.transform.position, Quaternion.identity);
		}
		else if(eventNow > eventFinish && !eventIsFinish)
		{
			eventIsFinish = true;
			
			GameObject obj = GameObject.FindGameObjectWithTag("Boss");
			if(obj != null)
			{
				obj.SendMessage("EventFinished");
			}
		}
		
		if(eventIsFinish == false)
		{
			gage = eventFinish - eventNow;
			
			if(gage > 0)
				gage = gage / eventFinish;
			
			gameManager.SendMessage("SetEventGage", gage);
		}
	}
	
	public virtual void InitBossWorm()
	{
		eventIsPre = false;
		eventIsFinish = false;
		eventIsClear = false;
	}
	
	public virtual void UpdateBossWorm()
	{
		if( eventNow > eventPre && !eventIsPre)
		{
			eventIsPre = true;			
			
			Instantiate(bossWorm, bossAppearPoint.transform.position, Quaternion.identity);
		}
		else if(eventNow > eventFinish && !eventIsFinish)
		{
			eventIsFinish = true;
			
			GameObject obj = GameObject.FindGameObjectWithTag("Boss");
			if(obj != null)
			{
				obj.SendMessage("EventFinished");
			}
		}
		
		if(eventIsFinish == false)
		{
			gage = eventFinish - eventNow;
			
			if(gage > 0)
				gage = gage / eventFinish;
			
			gameManager.SendMessage("SetEventGage", gage);
		}
	}

	
	public virtual void InitTimeAttack()
	{
		eventIsPre = false;
		eventIsFinish = false;
	}
	
	public virtual void UpdateTimeAttack()
	{
		if( eventNow > eventPre && !eventIsPre)
		{
			eventIsPre = true;
			nowTime = waveTime;
			enemyNowTime = 0;
			waveNow = 0;
			nowCount = 0;
			// Range(0,5) gives 0..4, and minus one gives -1..3; the clamp leaves 0..3, with type 0
			// twice as likely as each other type.
			waveType = UnityEngine.Random.Range(0, 5) - 1;

			if(waveType < 0)
				waveType = 0;
			else if(waveType > 3)
				waveType = 3;

			// The target count is 3 * 7 = 21 with the defaults; the event counts as won only if
			// this is zero or below at the finish mark.
			GameSceneInfo.EventTimeAttackCount = waveMax * enemyMax;
		}
		else if(eventNow > eventFinish && !eventIsFinish)
		{
			eventIsFinish = true;
			
			if(GameSceneInfo.EventTimeAttackCount <= 0)
			{
				gameManager.SendMessage("EventMsgSuccess");
				StartCoroutine(SpawnEffect(mainPoint.position));
				
				SpawnCoinAfterTimeAttack(mainPoint.position);
			}
			else
			{
				gameManager.SendMessage("EventMsgFail");
			}
		}	
		else
		{
		
			// Runs only on frames where neither mark branch fired. nowTime starts at waveTime but
			// the test is strict, so the first wave begins one frame after the pre mark; each
			// later wave waits a full waveTime after nowTime is reset.
			if(eventIsPre && !eventIsFinish && nowTime > waveTime && waveNow < waveMax)
			{
				// One enemy per enemyTime, so seven enemies take just over 1.75 seconds with the
				// defaults.
				if(enemyNowTime > enemyTime)
				{
					enemyNowTime = 0;
					nowCount++;
					GameObject newObj = (GameObject)Instantiate(hatEnemys[waveType]);
					newObj.SendMessage("SetWayType", waveType);
				}
				
				// After enemyMax spawns the wave closes, a new type is rolled and the pause timer
				// restarts; spawning stops once waveNow reaches waveMax.
				if(nowCount >= enemyMax)
				{
					nowTime = 0;
					nowCount = 0;
					waveNow++;
					waveType = UnityEngine.Random.Range(0, 5) - 1;
					
					if(waveType < 0)
						waveType = 0;
					else if(waveType > 3)
						waveType = 3;
				}
			}
			
			// Both timers keep running after the event resolves; the guard above keeps them from
			// spawning.
			nowTime+= Time.deltaTime;
			enemyNowTime += Time.deltaTime;
		}
	}
	
	public virtual void SpawnCoinAfterTimeAttack(Vector3 point)
	{
		// The integer Range excludes its maximum, giving 8 or 9 gold, 10 to 14 silver and 10 to 14
		// bronze.
		int count = UnityEngine.Random.Range(8, 10);
		SpawnCoinBound(itemCoinGold, count, point);
		
		count = UnityEngine.Random.Range(10, 15);
		SpawnCoinBound(itemCoinSilver, count, point);
		
		count = UnityEngine.Random.Range(10, 15);
		SpawnCoinBound(itemCoinBronze, count, point);
	}
	
	public virtual void SpawnCoinBound(GameObject coinObj, int count, Vector3 point)
	{
		Vector3 p;
        p = default(Vector3);
		
		GameObject objItem = null;
		// Read once, so every coin in the burst gets the same speed-based offset.
		float speed = JTool.DecryptFloat(GameSceneInfo.PlaySpeed);
		
		for(int i = 0; i < count; i++)
		{
			p.x = UnityEngine.Random.Range(0.0f, 10.0f);
			// Example at speed 10: x from 0 to 10, y 0 and z from -28 to -18; faster play pushes
			// coins further back along z.
			p.z = speed * -1.8f - UnityEngine.Random.Range(0.0f, 10.0f);
			
			objItem = (GameObject)Instantiate(coinObj, point, Quaternion.identity);		
			objItem.SendMessage("SetBound", p);
		}
	}

	
	public virtual void Main()
	{
	}
}
