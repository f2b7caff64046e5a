/*
 * Warns about an incoming obstacle by blinking an indicator for a fixed time and then spawning a
 * single obstacle beneath it. Awake picks the obstacle prefab for the current stage and looks up
 * scene objects. Start resets the timers and sends MsgWarning to the game manager.
 * SetIndicatorType picks which indicator graphics are shown. Each frame, Update sends control to
 * the routine for obstacleType, which blinks (and for some types moves) the indicator until
 * nowTime passes trackTime, then spawns the obstacle once.
 */
using System;
using UnityEngine;

[Serializable]
public class ObstacleIndicator : MonoBehaviour {
	public GameObject obstacleStage01;
	public GameObject obstacleStage02;
	public GameObject obstacleStage03;
	public GameObject obstacleStage04;

	public GameObject obstacle;
	public float obstacleHeight = 1.3f;
	public GameObject player;
	public float leftMax;
	public float rightMax;

	//Indicator先
	public GameObject indicatorNormal;
	public GameObject indicatorCurveLeft;
	public GameObject indicatorCurveLeft2;
	public GameObject indicatorCurveRight;
	public GameObject indicatorCurveRight2;

	public float nowTime;
	public Vector3 trackStartPos;
	public float trackTime = 5;
	public float trackSpeead = 0.8f;
	public float blinkNow;
	public float blinkTime;
	public float blinkTimeDec = 0.01f;
	public float blinkTimeMin = 0.01f;
	public float blinkTimeMax = 0.05f;
	public bool blinkFlag = true;

	public bool isTrack;
	public bool isSpawn;

	public Transform spawnPoint;

	public bool isRandomLeft;
	public GameObject gameManager;

	public int obstacleType;

	public virtual void Awake() {
		// Stages 1–4 map to the four prefabs in order, and stages 5–8 reuse them in the same
		// order, so stage 6 gets obstacleStage02. Any other value falls back to obstacleStage01.
		switch (GameSceneInfo.StageType) {
		case 1:
			obstacle = obstacleStage01;
			break;
		case 2:
			obstacle = obstacleStage02;
			break;
		case 3:
			obstacle = obstacleStage03;
			break;
		case 4:
			obstacle = obstacleStage04;
			break;
		case 5:
			obstacle = obstacleStage01;
			break;
		case 6:
			obstacle = obstacleStage02;
			break;
		case 7:
			obstacle = obstacleStage03;
			break;
		case 8:
			obstacle = obstacleStage04;
			break;
		default:
			obstacle = obstacleStage01;
			break;
		}
		gameManager = GameObject.FindGameObjectWithTag("GameManager");
		if(gameManager == null) Debug.LogError("ObstacleIndicator::Awake() - gameManager is null.");

		player = GameObject.FindGameObjectWithTag("Player");
		if(player == null) Debug.LogError("ObstacleIndicator::Awake() Do not find player.");

		GameObject playerLeft = GameObject.Find("PlayerLeft");
		GameObject playerRight = GameObject.Find("PlayerRight");
		if(playerLeft == null || playerRight == null) Debug.LogError("ObstacleIndicator::Awake() Do not find PlayerLeft or PlayerRight.");
		
		leftMax = playerLeft.transform.position.x - 0.5f;
		rightMax = playerRight.transform.position.x - 0.5f;

		isRandomLeft = true;
	}

	public virtual void Start() {
		InitIndicator();
		// InitIndicator runs before the message, so the indicator is already in its tracking phase
		// when the game manager is warned.
		gameManager.SendMessage("MsgWarning");
	}

	//ゲームオーバー時はアニメーションを止める
	public virtual void Update() {
		//ゲームオーバー処理
		if((GameSceneInfo.GameSceneType & GameSceneInfo.GST_DEATH) == GameSceneInfo.GST_DEATH) return;

		//ポーズ処理
		if((GameSceneInfo.GameSceneType & GameSceneInfo.GST_PAUSE) == GameSceneInfo.GST_PAUSE) return;

		// If the player object has been replaced, it is looked up again. If none exists, the
		// indicator destroys itself, but the rest of this frame still runs.
		if(player == null) {
			player = GameObject.FindGameObjectWithTag("Player");
			if(player == null) Destroy(gameObject);
		}

		// A type with no matching case leaves the indicator idle: it neither blinks nor spawns.
		switch (obstacleType) {
		case Obstacle.OBT_NORMAL:
			UpdateNormal();
			break;
		case Obstacle.OBT_JUMP:
			UpdateJump();
			break;
		case Obstacle.OBT_CURVE_LEFT:
			UpdateCurveLeft();
			break;
		case Obstacle.OBT_CURVE_RIGHT:
			UpdateCurveRight();
			break;
		case Obstacle.OBT_CURVE_RANDOM:
			UpdateCurveRandom();
			break;
			case Obstacle.OBT_BOMB:
			UpdateBomb ();
			break;
		case Obstacle.OBT_TRACK:
			UpdateTrack();
			break;
		}
	}

	/// <summary>
	/// Every Update routine relies on these values: isTrack starts the blink phase, isSpawn guards
	/// the one-time spawn, and blinkTime restarts at its slowest interval. blinkNow and blinkFlag
	/// are not reset here.
	/// </summary>
	public virtual void InitIndicator () {
		nowTime = 0;
		isTrack = true;
		isSpawn = false;
		blinkTime = blinkTimeMax;
	}

	/// <summary>
	/// Shows exactly one indicator graphic for known types. Random curves start on the left
	/// graphic, and BlinkIndicator(indi1, indi2) then alternates it with the right. An unknown type
	/// leaves the current visibility unchanged.
	/// </summary>
	public virtual void SetIndicatorType (int type) {
		obstacleType = type;
		InitIndicator();
		switch (type) {
		case Obstacle.OBT_NORMAL:
			indicatorNormal.SetActive(true);
			indicatorCurveLeft.SetActive(false);
			indicatorCurveLeft2.SetActive(false);
			indicatorCurveRight.SetActive(false);
			indicatorCurveRight2.SetActive(false);
			break;
		case Obstacle.OBT_JUMP:
			indicatorNormal.SetActive(true);
			indicatorCurveLeft.SetActive(false);
			indicatorCurveLeft2.SetActive(false);
			indicatorCurveRight.SetActive(false);
			indicatorCurveRight2.SetActive(false);
			break;
		case Obstacle.OBT_CURVE_LEFT:
			indicatorNormal.SetActive(false);
			indicatorCurveLeft.SetActive(true);
			indicatorCurveLeft2.SetActive(false);
			indicatorCurveRight.SetActive(false);
			indicatorCurveRight2.SetActive(false);
			break;
		case Obstacle.OBT_CURVE_RIGHT:
			indicatorNormal.SetActive(false);
			indicatorCurveLeft.SetActive(false);
			indicatorCurveLeft2.SetActive(false);
			indicatorCurveRight.SetActive(true);
			indicatorCurveRight2.SetActive(false);
			break;
		case Obstacle.OBT_CURVE_RANDOM:
			indicatorNormal.SetActive(false);
			indicatorCurveLeft.SetActive(true);
			indicatorCurveLeft2.SetActive(false);
			indicatorCurveRight.SetActive(false);
			indicatorCurveRight2.SetActive(false);
			break;
		case Obstacle.OBT_BOMB:
			indicatorNormal.SetActive(true);
			indicatorCurveLeft.SetActive(false);
			indicatorCurveLeft2.SetActive(false);
			indicatorCurveRight.SetActive(false);
			indicatorCurveRight2.SetActive(false);
			break;
		case Obstacle.OBT_TRACK:
			indicatorNormal.SetActive(true);
			indicatorCurveLeft.SetActive(false);
			indicatorCurveLeft2.SetActive(false);
			indicatorCurveRight.SetActive(false);
			indicatorCurveRight2.SetActive(false);
			break;
		default:
			break;
		}
	}

	//SAによるスケールダウン
	public virtual void CheckSAScale (GameObject obj) {
		// Example: a value of 20 gives scale 0.8, so a localScale of (1, 2, 1) becomes (0.8, 1.6,
		// 0.8). The factor multiplies the current scale, so each extra call shrinks the object
		// again.
		if(GameSceneInfo.SA_ObstacleScaleDown <= 0) return;
		float scale = 1f - (GameSceneInfo.SA_ObstacleScaleDown * 0.01f);
		obj.transform.localScale = 
			new Vector3(obj.transform.localScale.x * scale,
			            obj.transform.localScale.y * scale,
						obj.transform.localScale.z * scale);
	}

	/// <summary>
	/// Blinks without moving for trackTime seconds, then spawns at the indicator's current x.
	/// </summary>
	public virtual void UpdateNormal () {
		if(isTrack == true) {
			BlinkIndicator(indicatorNormal);
			// nowTime is compared before it is increased, so tracking ends on the first frame
			// after nowTime has passed trackTime. With trackTime 5, that is the frame after it
			// passes 5.
			if(nowTime <= trackTime) {
			} else {
				isTrack = false;
				// Forces the graphic visible, because blinking may have left it hidden on the last
				// frame.
				indicatorNormal.SetActive(true);
			}

			nowTime += Time.deltaTime;
		}
		
		else {
			// isSpawn guarantees one obstacle per tracking cycle. Only InitIndicator, through
			// Start or SetIndicatorType, clears it again.
			if(isSpawn == false) {
				Vector3 spawnObstacle = new Vector3();
				spawnObstacle.x = indicatorNormal.transform.position.x;
				spawnObstacle.y = obstacleHeight;
				spawnObstacle.z = spawnPoint.transform.position.z;
				// The obstacle is placed at the indicator's x, at height obstacleHeight, and at
				// the spawn point's z.
				GameObject shpanObj = (GameObject)Instantiate(obstacle, spawnObstacle, Quaternion.identity);
				shpanObj.SendMessage("SetObstacleType", obstacleType);
				// Passes this indicator to the spawned obstacle, so the obstacle can refer back to
				// it.
				shpanObj.SendMessage("SetIndicator", gameObject);
				CheckSAScale(shpanObj);
				isSpawn = true;
			}
		}
	}

	public virtual void BlinkIndicator (GameObject indi) {
		if(indi == null) {
			Debug.LogError("ObstacleIndicator::BlinkInicator - indi is null.");
			return;
		}

		// blinkNow gathers frame time. Subtracting blinkTime instead of zeroing it keeps the
		// leftover time for the next interval. At most one toggle happens per frame.
		if(blinkNow > blinkTime) {
			blinkNow = blinkNow - blinkTime;
			// The interval shrinks by blinkTimeDec each toggle while it is still above
			// blinkTimeMin, so the blinking speeds up. With the defaults it runs 0.05, 0.04, 0.03
			// seconds and so on.
			if(blinkTime > blinkTimeMin) blinkTime -= blinkTimeDec;

			// Toggles the graphic's current active state, so each passed interval flips it on or
			// off.
			var active = indi.active;
			indi.SetActive(!active);

		}

		blinkNow += Time.deltaTime;
	}

	public virtual void UpdateJump () {
		if(isTrack == true) {
			BlinkIndicator(indicatorNormal);

			//遅延の解消。
			//プレイヤー座標に合わせるように動かす。ただし座標が近くにあるときはそのままの座標を出力する
			//目標座標との距離を求める
			float diff = player.transform.position.x - indicatorNormal.transform.position.x;
			// The 0.03 dead zone stops the indicator from shaking back and forth when it is
			// already about under the player.
			if(diff > 0.03f || diff < -0.03f) {
				//足りない場合は右へ
				if(indicatorNormal.transform.position.x <= player.transform.position.x) {
					Vector3 nextPosition = indicatorNormal.transform.position;
					// It moves at trackSpeead units per second on x only. At 0.8 and a 0.02 s
					// frame, that is 0.016 per frame.
					nextPosition.x = indicatorNormal.transform.position.x + (trackSpeead * Time.deltaTime);
					indicatorNormal.transform.position = nextPosition;
				}
				//溢れる場合は左へ
				else {
					Vector3 nextPosition = indicatorNormal.transform.position;
					nextPosition.x = indicatorNormal.transform.position.x - (trackSpeead * Time.deltaTime);
					indicatorNormal.transform.position = nextPosition;
				}
			}

			if(nowTime <= trackTime) {
			} else {
				isTrack = false;
				indicatorNormal.SetActive(true);
			}

			nowTime += Time.deltaTime;
		}
		
		else {
			if(isSpawn == false) {
				Vector3 spawnObstacle = new Vector3();
				spawnObstacle.x = indicatorNormal.transform.position.x;
				spawnObstacle.y = obstacleHeight;
				spawnObstacle.z = spawnPoint.transform.position.z;
				GameObject shpanObj = (GameObject)Instantiate(obstacle, spawnObstacle, Quaternion.identity);
				shpanObj.SendMessage("SetObstacleType", obstacleType);
				shpanObj.SendMessage("SetIndicator", gameObject);
				CheckSAScale(shpanObj);
				isSpawn = true;
			}
		}
	}


	/// <summary>
	/// Same two phases as UpdateJump, but it uses the left-curve graphic for blinking, following
	/// and the spawn x.
	/// </summary>
	public virtual void UpdateCurveLeft () {
		if(isTrack == true) {
			BlinkIndicator(indicatorCurveLeft);

			float diff = player.transform.position.x - indicatorCurveLeft.transform.position.x;
			if(diff > 0.03f || diff < -0.03f) {
				//足りない場合は右へ
				if(indicatorCurveLeft.transform.position.x <= player.transform.position.x) {
					Vector3 nextPosition = indicatorCurveLeft.transform.position;
					nextPosition.x = indicatorCurveLeft.transform.position.x + (trackSpeead * Time.deltaTime);
					indicatorCurveLeft.transform.position = nextPosition;
				}
				//溢れる場合は左へ
				else {
					Vector3 nextPosition = indicatorCurveLeft.transform.position;
					nextPosition.x = indicatorCurveLeft.transform.position.x - (trackSpeead * Time.deltaTime);
					indicatorCurveLeft.transform.position = nextPosition;
				}
			}

			if(nowTime <= trackTime) {
			} else {
				isTrack = false;
				indicatorCurveLeft.SetActive(true);
			}

			nowTime += Time.deltaTime;
		}
		
		else {
			if(isSpawn == false) {
				Vector3 spawnObstacle = new Vector3();
				spawnObstacle.x = indicatorCurveLeft.transform.position.x;
				spawnObstacle.y = obstacleHeight;
				spawnObstacle.z = spawnPoint.transform.position.z;
				GameObject shpanObj = (GameObject)Instantiate(obstacle, spawnObstacle, Quaternion.identity);
				shpanObj.SendMessage("SetObstacleType", obstacleType);
				shpanObj.SendMessage("SetIndicator", gameObject);
				CheckSAScale(shpanObj);
				isSpawn = true;
			}
		}
	}

	/// <summary>
	/// Same two phases as UpdateJump, but it uses the right-curve graphic for blinking, following
	/// and the spawn x.
	/// </summary>
	public virtual void UpdateCurveRight () {
		if(isTrack == true) {
			BlinkIndicator(indicatorCurveRight);
			
			float diff = player.transform.position.x - indicatorCurveRight.transform.position.x;
			if(diff > 0.03f || diff < -0.03f) {
				//足りない場合は右へ
				if(indicatorCurveRight.transform.position.x <= player.transform.position.x) {
					Vector3 nextPosition = indicatorCurveRight.transform.position;
					nextPosition.x = indicatorCurveRight.transform.position.x + (trackSpeead * Time.deltaTime);
					indicatorCurveRight.transform.position = nextPosition;
				}
				//溢れる場合は左へ
				else {
					Vector3 nextPosition = indicatorCurveRight.transform.position;
					nextPosition.x = indicatorCurveRight.transform.position.x - (trackSpeead * Time.deltaTime);
					indicatorCurveRight.transform.position = nextPosition;
				}
			}
			
			if(nowTime <= trackTime) {
			} else {
				isTrack = false;
				indicatorCurveRight.SetActive(true);
			}
			
			nowTime += Time.deltaTime;
		}
		
		else {
			if(isSpawn == false) {
				Vector3 spawnObstacle = new Vector3();
				spawnObstacle.x = indicatorCurveRight.transform.position.x;
				spawnObstacle.y = obstacleHeight;
				spawnObstacle.z = spawnPoint.transform.position.z;
				GameObject shpanObj = (GameObject)Instantiate(obstacle, spawnObstacle, Quaternion.identity);
				shpanObj.SendMessage("SetObstacleType", obstacleType);
				shpanObj.SendMessage("SetIndicator", gameObject);
				CheckSAScale(shpanObj);
				isSpawn = true;
			}
		}
	}

	public virtual void UpdateCurveRandom () {
		if(isTrack == true) {
			BlinkIndicator(indicatorCurveLeft, indicatorCurveRight);
			
			// Only the left graphic's distance to the player decides the movement. Both graphics
			// are then shifted by the same step, so their x offset from each other stays fixed.
			float diff = player.transform.position.x - indicatorCurveLeft.transform.position.x;
			if(diff > 0.03f || diff < -0.03f) {
				float calc = trackSpeead * Time.deltaTime;
				//足りない場合は右へ
				if(indicatorCurveLeft.transform.position.x <= player.transform.position.x) {
					Vector3 nextPosition = indicatorCurveLeft.transform.position;
					nextPosition.x = indicatorCurveLeft.transform.position.x + calc;
					indicatorCurveLeft.transform.position = nextPosition;
					
					nextPosition = indicatorCurveRight.transform.position;
					nextPosition.x = indicatorCurveRight.transform.position.x + calc;
					indicatorCurveRight.transform.position = nextPosition;
				}
				//溢れる場合は左へ
				else {
					Vector3 nextPosition = indicatorCurveLeft.transform.position;
					nextPosition.x = indicatorCurveLeft.transform.position.x - calc;
					indicatorCurveLeft.transform.position = nextPosition;
					
					nextPosition = indicatorCurveRight.transform.position;
					nextPosition.x = indicatorCurveRight.transform.position.x - calc;
					indicatorCurveRight.transform.position = nextPosition;
				}
			}
			
			if(nowTime <= trackTime) {
			} else {
				isTrack = false;
				// Random.Range with int bounds returns 0–99. Values 51–99 (49 of 100) pick left,
				// and 0–50 (51 of 100) pick right.
				if(UnityEngine.Random.Range(0, 100) > 50) {
					isRandomLeft = true;
					indicatorCurveLeft.SetActive(true);
					indicatorCurveRight.SetActive(false);
				}
				else {
					isRandomLeft = false;
					indicatorCurveLeft.SetActive(false);
					indicatorCurveRight.SetActive(true);
				}
			}
			
			nowTime += Time.deltaTime;
		}
		
		else {
			if(isSpawn == false) {
				Vector3 spawnObstacle = new Vector3();
				// Spawns at the left graphic's x for either direction. This is also the point the
				// following step keeps near the player.
				spawnObstacle.x = indicatorCurveLeft.transform.position.x;
				spawnObstacle.y = obstacleHeight;
				spawnObstacle.z = spawnPoint.transform.position.z;
				GameObject shpanObj = (GameObject)Instantiate(obstacle, spawnObstacle, Quaternion.identity);
				shpanObj.SendMessage("SetObstacleType", obstacleType);
				// The chosen direction is sent before SetIndicator, and only random curves send
				// it.
				shpanObj.SendMessage("SetRandomLeft", isRandomLeft);
				shpanObj.SendMessage("SetIndicator", gameObject);
				CheckSAScale(shpanObj);
				isSpawn = true;
			}
		}
	}

	/// <summary>
	/// Alternates two graphics with a dark step between them. Starting from the left graphic shown
	/// by SetIndicatorType with blinkFlag true, the order is: left, both off, right, both off,
	/// left, and so on. blinkFlag records which graphic is next.
	/// </summary>
	public virtual void BlinkIndicator (GameObject indi1, GameObject indi2) {
		if(indi1 == null || indi2 == null) {
			Debug.LogError("ObstacleIndicator::BlinkInicator - indi is null.");
			return;
		}
		
		// Uses the same timing and speed-up as the single-graphic BlinkIndicator, which shares
		// blinkNow and blinkTime.
		if(blinkNow > blinkTime) {
			blinkNow = blinkNow - blinkTime;
			if(blinkTime > blinkTimeMin) blinkTime -= blinkTimeDec;
			
			bool active;
			
			if(blinkFlag == true) {
				active = indi1.active;
				// When the current graphic is lit, both are hidden and blinkFlag hands the next
				// lit step to the other graphic.
				if(active == true) {
					indi1.SetActive(false);
					indi2.SetActive(false);
					blinkFlag = false;
				} else {
					indi1.SetActive(true);
					indi2.SetActive(false);
				}
			}
			else {
				active = indi2.active;
				if(active == true) {
					indi1.SetActive(false);
					indi2.SetActive(false);
					blinkFlag = true;
				} else {
					indi1.SetActive(false);
					indi2.SetActive(true);
				}
			}
		}
		
		blinkNow += Time.deltaTime;
	}
	
	/// <summary>
	/// Follows the player and blinks exactly like UpdateJump. It sends its own obstacleType to the
	/// spawned obstacle.
	/// </summary>
	public virtual void UpdateTrack () {
		if(isTrack == true) {
			BlinkIndicator(indicatorNormal);

			//遅延の解消。
			//プレイヤー座標に合わせるように動かす。ただし座標が近くにあるときはそのままの座標を出力する
			//目標座標との距離を求める
			float diff = player.transform.position.x - indicatorNormal.transform.position.x;
			if(diff > 0.03f || diff < -0.03f) {
				//足りない場合は右へ
				if(indicatorNormal.transform.position.x <= player.transform.position.x) {
					Vector3 nextPosition = indicatorNormal.transform.position;
					nextPosition.x = indicatorNormal.transform.position.x + (trackSpeead * Time.deltaTime);
					indicatorNormal.transform.position = nextPosition;
				}
				//溢れる場合は左へ
				else {
					Vector3 nextPosition = indicatorNormal.transform.position;
					nextPosition.x = indicatorNormal.transform.position.x - (trackSpeead * Time.deltaTime);
					indicatorNormal.transform.position = nextPosition;
				}
			}

			if(nowTime <= trackTime) {

			} else {
				isTrack = false;
				indicatorNormal.SetActive(true);
			}
			
			nowTime += Time.deltaTime;
		}
		
		else {
			if(isSpawn == false) { 
				Vector3 spawnObstacle = new Vector3();
				spawnObstacle.x = indicatorNormal.transform.position.x;
				spawnObstacle.y = obstacleHeight;
				spawnObstacle.z = spawnPoint.transform.position.z;
				GameObject shpanObj = (GameObject)Instantiate(obstacle, spawnObstacle, Quaternion.identity);
				shpanObj.SendMessage("SetObstacleType", obstacleType);
				shpanObj.SendMessage("SetIndicator", gameObject);
				CheckSAScale(shpanObj);
				isSpawn = true;
			}
		}
	}

	/// <summary>
	/// Follows the player's x like UpdateTrack, but it neither blinks nor forces a graphic visible,
	/// so indicatorNormal keeps whatever visibility it already had.
	/// </summary>
	public virtual void UpdateHidden () {
		if(isTrack == true) {
			//プレイヤー座標に合わせるように動かす。ただし座標が近くにあるときはそのままの座標を出力する
			//目標座標との距離を求める
			float diff = player.transform.position.x - indicatorNormal.transform.position.x;
			if(diff > 0.03f || diff < -0.03f) {
				//足りない場合は右へ
				if(indicatorNormal.transform.position.x <= player.transform.position.x) {
					Vector3 nextPosition = indicatorNormal.transform.position;
					nextPosition.x = indicatorNormal.transform.position.x + (trackSpeead * Time.deltaTime);
					indicatorNormal.transform.position = nextPosition;
				}
				//溢れる場合は左へ
				else {
					Vector3 nextPosition = indicatorNormal.transform.position;
					nextPosition.x = indicatorNormal.transform.position.x - (trackSpeead * Time.deltaTime);
					indicatorNormal.transform.position = nextPosition;
				}
			}
			
			// Like the other routines, this checks before nowTime increases, so spawning starts on
			// the frame after nowTime has passed trackTime.
			if(nowTime > trackTime) isTrack = false;
			
			nowTime += Time.deltaTime;
		}
		
		else {
			if(isSpawn == false) { 
				Vector3 spawnObstacle = new Vector3();
				spawnObstacle.x = indicatorNormal.transform.position.x;
				spawnObstacle.y = obstacleHeight;
				spawnObstacle.z = spawnPoint.transform.position.z;
				GameObject shpanObj = (GameObject)Instantiate(obstacle, spawnObstacle, Quaternion.identity);
				shpanObj.SendMessage("SetObstacleType", obstacleType);
				shpanObj.SendMessage("SetIndicator", gameObject);
				CheckSAScale(shpanObj);
				isSpawn = true;
			}
		}
	}

	/// <summary>
	/// Makes indicatorNormal visible again regardless of what the blink left it as.
	/// </summary>
	public virtual void EnableIndicator () {
		indicatorNormal.SetActive(true);
	}

	/// <summary>
	/// Stays in place and blinks like UpdateNormal, then spawns once at the indicator's x.
	/// </summary>
	public virtual void UpdateBomb () {
		if(isTrack == true) {
			BlinkIndicator(indicatorNormal);
			if(nowTime <= trackTime) {
			} else {
				isTrack = false;
				indicatorNormal.SetActive(true);
			}
			
			nowTime += Time.deltaTime;
		}
		
		else {
			if(isSpawn == false) {
				Vector3 spawnObstacle = new Vector3();
				spawnObstacle.x = indicatorNormal.transform.position.x;
				spawnObstacle.y = obstacleHeight;
				spawnObstacle.z = spawnPoint.transform.position.z;
				GameObject shpanObj = (GameObject)Instantiate(obstacle, spawnObstacle, Quaternion.identity);
				shpanObj.SendMessage("SetObstacleType", obstacleType);
				shpanObj.SendMessage("SetIndicator", gameObject);
				CheckSAScale(shpanObj);
				isSpawn = true;
			}
		}
	}
}
