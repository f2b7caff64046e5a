/*
 * Shows a blinking warning marker where a tutorial obstacle will appear, and then spawns that
 * obstacle. SetIndicatorType stores the type, resets the timers and chooses which marker objects
 * are visible, and each unpaused Update dispatches on that type. For trackTime seconds the marker
 * blinks at a shrinking interval, and for some types it also slides along x toward the player.
 * Afterwards it is shown steadily and the obstacle prefab is created at the marker's x,
 * obstacleHeight and the spawn point's z. The new obstacle receives the type and this indicator by
 * message. Start also sends MsgWarning to the tutorial manager.
 */
using System;
using UnityEngine;

[Serializable]
public class TutorialObstacleIndicator : MonoBehaviour
{
    /// <summary>
    /// Selects the per-frame behaviour in Update; the values 1 to 4 and 6 to 8 are handled there.
    /// </summary>
    public int obstacleType;
    public GameObject obstacle;
    public float obstacleHeight;
    public GameObject player;
    public float leftMax;
    public float rightMax;
    public GameObject indicatorNormal;
    public GameObject indicatorCurveLeft;
    public GameObject indicatorCurveLeft2;
    public GameObject indicatorCurveRight;
    public GameObject indicatorCurveRight2;
    public float nowTime;
    public Vector3 trackStartPos;
    public float trackTime;
    public float trackSpeead;
    public float blinkNow;
    public float blinkTime;
    public float blinkTimeDec;
    public float blinkTimeMin;
    public float blinkTimeMax;
    public bool blinkFlag;
    public bool isTrack;
    public bool isSpawn;
    /// <summary>
    /// Only the z of this transform is used for the spawn position, since x comes from the marker
    /// and y from obstacleHeight.
    /// </summary>
    public Transform spawnPoint;
    public bool isRandomLeft;
    public GameObject tutorialManager;
    /// <summary>
    /// Defaults: 4 seconds of tracking at 0.8 units per second, a spawn height of 1.3, and a blink
    /// interval that starts at 0.45 s and drops by 0.04 per toggle toward 0.15.
    /// </summary>
    public TutorialObstacleIndicator()
    {
        obstacleHeight = 1.3f;
        trackTime = 4;
        trackSpeead = 0.8f;
        blinkTimeDec = 0.04f;
        blinkTimeMin = 0.15f;
        blinkTimeMax = 0.45f;
        blinkFlag = true;
    }
    /// <summary>
    /// Looks up the tutorial manager, the Player-tagged object and the PlayerLeft and PlayerRight
    /// markers; a failed lookup is only logged.
    /// </summary>
    public void Awake()
    {
        tutorialManager = GameObject.Find("TutorialManager");
        if (tutorialManager == null)
        {
            Debug.LogError("TutorialObstacleIndicator::Awake() - turorialManager is null.");
        }
        player = GameObject.FindGameObjectWithTag("Player");
        if (player == null)
        {
            Debug.LogError("TutorialObstacleIndicator::Awake() Do not find player.");
        }
        GameObject playerLeft = GameObject.Find("PlayerLeft");
        GameObject playerRight = GameObject.Find("PlayerRight");
        if (playerLeft == null || playerRight == null)
        {
            Debug.LogError("TutorialObstacleIndicator::Awake() Do not find PlayerLeft or PlayerRight.");
        }
        leftMax = playerLeft.transform.position.x;
        rightMax = playerRight.transform.position.y;
        isRandomLeft = true;
    }
    public void Start()
    {
        // Resets the timers and blink state to their starting values; SetIndicatorType does the
        // same reset when it sets the type.
        InitIndicator();
        // Send message to tutorial manager for warning effect.
        tutorialManager.SendMessage("MsgWarning");
    }
    public void Update()
    {
        // While the tutorial is paused, no timer, blink or tracking moves forward, so the warning
        // period counts only unpaused time.
        bool basis45 = true;
        if (TutorialManager.isPause == basis45)
        {
            return;
        }
        // If the player object has gone away it is searched for again, and when none exists the
        // indicator object is destroyed.
        if (player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player");
            if (player == null)
            {
                Destroy(this.gameObject);
            }
        }
        // Types 1 and 7 only blink in place, and types 2, 3, 4 and 8 also follow the player. Type
        // 6 follows the player with both curve markers and picks a side at the end. Any other
        // value leaves the indicator idle.
        switch (obstacleType)
        {
            case 1:
                UpdateNormal();
                break;
            case 2:
                UpdateJump();
                break;
            case 3:
                UpdateCurveLeft();
                break;
            case 4:
                UpdateCurveRight();
                break;
            case 6:
                UpdateCurveRandom();
                break;
            case 7:
                UpdateBomb();
                break;
            case 8:
                UpdateTrack();
                break;
        }
    }
    /// <summary>
    /// Puts the indicator back in its warning phase: tracking on, nothing spawned, and the blink
    /// interval at its maximum. blinkNow is left as it is.
    /// </summary>
    public void InitIndicator()
    {
        nowTime = 0;
        isTrack = true;
        isSpawn = false;
        blinkTime = blinkTimeMax;
    }
    /// <summary>
    /// Types 1, 2, 7 and 8 show only the normal marker, types 3 and 6 show the left curve marker,
    /// and type 4 shows the right one. The second left and right curve markers are turned off for
    /// every listed type. An unlisted type leaves the markers unchanged.
    /// </summary>
    public void SetIndicatorType(int type)
    {
        obstacleType = type;
        InitIndicator();
        switch (type)
        {
            case 1:
                indicatorNormal.SetActive(true);
                indicatorCurveLeft.SetActive(false);
                indicatorCurveLeft2.SetActive(false);
                indicatorCurveRight.SetActive(false);
                indicatorCurveRight2.SetActive(false);
                break;
            case 2:
                indicatorNormal.SetActive(true);
                indicatorCurveLeft.SetActive(false);
                indicatorCurveLeft2.SetActive(false);
                indicatorCurveRight.SetActive(false);
                indicatorCurveRight2.SetActive(false);
                break;
            case 3:
                indicatorNormal.SetActive(false);
                indicatorCurveLeft.SetActive(true);
                indicatorCurveLeft2.SetActive(false);
                indicatorCurveRight.SetActive(false);
                indicatorCurveRight2.SetActive(false);
                break;
            case 4:
                indicatorNormal.SetActive(false);
                indicatorCurveLeft.SetActive(false);
                indicatorCurveLeft2.SetActive(false);
                indicatorCurveRight.SetActive(true);
                indicatorCurveRight2.SetActive(false);
                break;
            case 6:
                indicatorNormal.SetActive(false);
                indicatorCurveLeft.SetActive(true);
                indicatorCurveLeft2.SetActive(false);
                indicatorCurveRight.SetActive(false);
                indicatorCurveRight2.SetActive(false);
                break;
            case 7:
                indicatorNormal.SetActive(true);
                indicatorCurveLeft.SetActive(false);
                indicatorCurveLeft2.SetActive(false);
                indicatorCurveRight.SetActive(false);
                indicatorCurveRight2.SetActive(false);
                break;
            case 8:
                indicatorNormal.SetActive(true);
                indicatorCurveLeft.SetActive(false);
                indicatorCurveLeft2.SetActive(false);
                indicatorCurveRight.SetActive(false);
                indicatorCurveRight2.SetActive(false);
                break;
        }
    }
    /// <summary>
    /// Warning phase for a marker that stays at its x. It blinks until nowTime passes trackTime,
    /// then is forced visible so the last blink state cannot leave it hidden. On the next frame the
    /// obstacle is spawned under it, and isSpawn keeps that to a single spawn.
    /// </summary>
    public void UpdateNormal()
    {
        bool basis46 = true;
        if (isTrack == basis46)
        {
            BlinkIndicator(indicatorNormal);
            if (nowTime > trackTime)
            {
                isTrack = false;
                indicatorNormal.SetActive(true);
            }
            nowTime += Time.deltaTime;
        }
        else
        {
            if (isSpawn == false)
            {
                // The spawn position is the marker's current x, the fixed obstacleHeight and the z
                // of spawnPoint, with no rotation.
                Vector3 pos = new Vector3();
                pos.x = indicatorNormal.transform.position.x;
                pos.y = obstacleHeight;
                pos.z = spawnPoint.transform.position.z;
                GameObject obj = (GameObject) Instantiate(obstacle, pos, Quaternion.identity);
                obj.SendMessage("SetObstacleType", obstacleType);
                obj.SendMessage("SetIndicator", this.gameObject);
                isSpawn = true;
            }
        }
    }
    /// <summary>
    /// Toggles the marker's active state each time blinkNow passes blinkTime, carrying the leftover
    /// time forward so the rhythm does not drift. After each toggle, blinkTime shrinks by
    /// blinkTimeDec while it is above blinkTimeMin: 0.45, 0.41, 0.37 and so on to 0.17, then one
    /// last step to about 0.13. It then stays there, because the check comes before the
    /// subtraction.
    /// </summary>
    public void BlinkIndicator(GameObject indi)
    {
        if (indi == null)
        {
            Debug.LogError("ObstacleIndicator::BlinkInicator - indi is null.");
        }
        else
        {
            if (blinkNow > blinkTime)
            {
                blinkNow -= blinkTime;
                if (blinkTime > blinkTimeMin) blinkTime -= blinkTimeDec;
                bool currActive = indi.active;
                indi.SetActive(!currActive);
            }
            blinkNow += Time.deltaTime;
        }
    }
    /// <summary>
    /// Same warning and spawn flow as UpdateNormal, except that during tracking the marker moves
    /// toward the player's x at trackSpeead units per second.
    /// </summary>
    public void UpdateJump()
    {
        bool basis47 = true;
        if (isTrack == basis47)
        {
            BlinkIndicator(indicatorNormal);
            // Find player.
            float deltaX = player.transform.position.x - indicatorNormal.transform.position.x;
            // Within 0.03 of the player the marker holds still; otherwise it steps trackSpeead *
            // deltaTime toward the player. At 0.8 units per second and a 0.02 s frame the step is
            // 0.016, smaller than the 0.06-wide dead band, so the marker lands inside the band
            // instead of jumping across it.
            if ((deltaX > 0.03f) || (deltaX < -0.03f))
            {
                if (indicatorNormal.transform.position.x > player.transform.position.x)
                {
                    float xTemp = indicatorNormal.transform.position.x - (trackSpeead * Time.deltaTime);
                    Vector3 pos = indicatorNormal.transform.position;
                    pos.x = xTemp;
                    indicatorNormal.transform.position = pos;
                }
                else
                {
                    float xTemp = indicatorNormal.transform.position.x + (trackSpeead * Time.deltaTime);
                    Vector3 pos = indicatorNormal.transform.position;
                    pos.x = xTemp;
                    indicatorNormal.transform.position = pos;
                }
            }
            // nowTime is increased after this check, so tracking ends on the first frame after
            // more than trackTime seconds have built up.
            if (nowTime > trackTime)
            {
                isTrack = false;
                indicatorNormal.SetActive(true);
            }
            nowTime += Time.deltaTime;
        }
        else
        {
            if (isSpawn == false)
            {
                Vector3 pos = new Vector3();
                pos.x = indicatorNormal.transform.position.x;
                pos.y = obstacleHeight;
                pos.z = spawnPoint.transform.position.z;
                GameObject obj = (GameObject) Instantiate(obstacle, pos, Quaternion.identity);
                obj.SendMessage("SetObstacleType", obstacleType);
                obj.SendMessage("SetIndicator", this.gameObject);
                isSpawn = true;
            }
        }
    }
    /// <summary>
    /// Left-curve version of the tracking flow, driving indicatorCurveLeft; the obstacle spawns at
    /// that marker's x.
    /// </summary>
    public void UpdateCurveLeft()
    {
        bool basis48 = true;
        if (isTrack == basis48)
        {
            BlinkIndicator(indicatorCurveLeft);
            // Find player.
            float deltaX = player.transform.position.x - indicatorCurveLeft.transform.position.x;
            if ((deltaX > 0.03f) || (deltaX < -0.03f))
            {
                if (indicatorCurveLeft.transform.position.x > player.transform.position.x)
                {
                    float xTemp = indicatorCurveLeft.transform.position.x - (trackSpeead * Time.deltaTime);
                    Vector3 pos = indicatorCurveLeft.transform.position;
                    pos.x = xTemp;
                    indicatorCurveLeft.transform.position = pos;
                }
                else
                {
                    float xTemp = indicatorCurveLeft.transform.position.x + (trackSpeead * Time.deltaTime);
                    Vector3 pos = indicatorCurveLeft.transform.position;
                    pos.x = xTemp;
                    indicatorCurveLeft.transform.position = pos;
                }
            }
            if (nowTime > trackTime)
            {
                isTrack = false;
                indicatorCurveLeft.SetActive(true);
            }
            nowTime += Time.deltaTime;
        }
        else
        {
            if (isSpawn == false)
            {
                Vector3 pos = new Vector3();
                pos.x = indicatorCurveLeft.transform.position.x;
                pos.y = obstacleHeight;
                pos.z = spawnPoint.transform.position.z;
                GameObject obj = (GameObject) Instantiate(obstacle, pos, Quaternion.identity);
                obj.SendMessage("SetObstacleType", obstacleType);
                obj.SendMessage("SetIndicator", this.gameObject);
                isSpawn = true;
            }
        }
    }
    /// <summary>
    /// Right-curve counterpart of UpdateCurveLeft, driving indicatorCurveRight.
    /// </summary>
    public void UpdateCurveRight()
    {
        bool basis49 = true;
        if (isTrack == basis49)
        {
            BlinkIndicator(indicatorCurveRight);
            // Find player.
            float deltaX = player.transform.position.x - indicatorCurveRight.transform.position.x;
            if ((deltaX > 0.03f) || (deltaX < -0.03f))
            {
                if (indicatorCurveRight.transform.position.x > player.transform.position.x)
                {
                    float xTemp = indicatorCurveRight.transform.position.x - (trackSpeead * Time.deltaTime);
                    Vector3 pos = indicatorCurveRight.transform.position;
                    pos.x = xTemp;
                    indicatorCurveRight.transform.position = pos;
                }
                else
                {
                    float xTemp = indicatorCurveRight.transform.position.x + (trackSpeead * Time.deltaTime);
                    Vector3 pos = indicatorCurveRight.transform.position;
                    pos.x = xTemp;
                    indicatorCurveRight.transform.position = pos;
                }
            }
            if (nowTime > trackTime)
            {
                isTrack = false;
                indicatorCurveRight.SetActive(true);
            }
            nowTime += Time.deltaTime;
        }
        else
        {
            if (isSpawn == false)
            {
                Vector3 pos = new Vector3();
                pos.x = indicatorCurveRight.transform.position.x;
                pos.y = obstacleHeight;
                pos.z = spawnPoint.transform.position.z;
                GameObject obj = (GameObject) Instantiate(obstacle, pos, Quaternion.identity);
                obj.SendMessage("SetObstacleType", obstacleType);
                obj.SendMessage("SetIndicator", this.gameObject);
                isSpawn = true;
            }
        }
    }
    /// <summary>
    /// Tracks with both curve markers. The step is decided from the left marker's distance to the
    /// player and applied equally to both, so their x offset from each other stays the same. The
    /// side shown after tracking is chosen at random and passed to the obstacle with SetRandomLeft.
    /// </summary>
    public void UpdateCurveRandom()
    {
        bool basis50 = true;
        if (isTrack == basis50)
        {
            BlinkIndicator(indicatorCurveLeft, indicatorCurveRight);
            // Find player.
            float deltaX = player.transform.position.x - indicatorCurveLeft.transform.position.x;
            if ((deltaX > 0.03f) || (deltaX < -0.03f))
            {
                float moveDistance = trackSpeead * Time.deltaTime;
                if (indicatorCurveLeft.transform.position.x > player.transform.position.x)
                {
                    float xTemp = indicatorCurveLeft.transform.position.x - moveDistance;
                    Vector3 pos = indicatorCurveLeft.transform.position;
                    pos.x = xTemp;
                    indicatorCurveLeft.transform.position = pos;
                    xTemp = indicatorCurveRight.transform.position.x - moveDistance;
                    pos = indicatorCurveRight.transform.position;
                    pos.x = xTemp;
                    indicatorCurveRight.transform.position = pos;
                }
                else
                {
                    float xTemp = indicatorCurveLeft.transform.position.x + moveDistance;
                    Vector3 pos = indicatorCurveLeft.transform.position;
                    pos.x = xTemp;
                    indicatorCurveLeft.transform.position = pos;
                    xTemp = indicatorCurveRight.transform.position.x + moveDistance;
                    pos = indicatorCurveRight.transform.position;
                    pos.x = xTemp;
                    indicatorCurveRight.transform.position = pos;
                }
            }
            if (nowTime > trackTime)
            {
                isTrack = false;
                // Range(0, 100) gives 0 to 99: the 49 values 51..99 choose left and the 51 values
                // 0..50 choose right.
                if (UnityEngine.Random.Range(0, 100) > 50)
                {
                    isRandomLeft = true;
                    indicatorCurveLeft.SetActive(true);
                    indicatorCurveRight.SetActive(false);
                }
                else
                {
                    isRandomLeft = false;
                    indicatorCurveLeft.SetActive(false);
                    indicatorCurveRight.SetActive(true);
                }
            }
            nowTime += Time.deltaTime;
        }
        else
        {
            if (isSpawn == false)
            {
                Vector3 pos = new Vector3();
                // The spawn x is taken from the left marker for either side, and the chosen side
                // reaches the obstacle only through SetRandomLeft.
                pos.x = indicatorCurveLeft.transform.position.x;
                pos.y = obstacleHeight;
                pos.z = spawnPoint.transform.position.z;
                GameObject obj = (GameObject) Instantiate(obstacle, pos, Quaternion.identity);
                obj.SendMessage("SetObstacleType", obstacleType);
                obj.SendMessage("SetRandomLeft", isRandomLeft);
                obj.SendMessage("SetIndicator", this.gameObject);
                isSpawn = true;
            }
        }
    }
    /// <summary>
    /// Two-marker blink in which each toggle moves one step through the cycle: left on, both off,
    /// right on, both off. blinkFlag records which marker lights next, and it flips only on the
    /// step that turns the lit marker off. The interval shrinks the same way as in the one-marker
    /// version.
    /// </summary>
    public void BlinkIndicator(GameObject indi1, GameObject indi2)
    {
        bool basis51 = true;
        if (indi1 == null || indi2 == null)
        {
            Debug.LogError("ObstacleIndicator::BlinkInicator - indi is null.");
        }
        else
        {
            if (blinkNow > blinkTime)
            {
                blinkNow -= blinkTime;
                if (blinkTime > blinkTimeMin) blinkTime -= blinkTimeDec;
                bool currActive;
                if (blinkFlag == basis51)
                {
                    currActive = indi1.active;
                    if (currActive == true)
                    {
                        indi1.SetActive(false);
                        indi2.SetActive(false);
                        blinkFlag = false;
                    }
                    else
                    {
                        indi1.SetActive(true);
                        indi2.SetActive(false);
                    }
                }
                else
                {
                    currActive = indi2.active;
                    if (currActive == true)
                    {
                        indi1.SetActive(false);
                        indi2.SetActive(false);
                        blinkFlag = true;
                    }
                    else
                    {
                        indi1.SetActive(false);
                        indi2.SetActive(true);
                    }
                }
            }
            blinkNow += Time.deltaTime;
        }
    }
    /// <summary>
    /// The track type behaves like UpdateJump: the normal marker blinks and follows the player for
    /// trackTime, then the obstacle is spawned under it.
    /// </summary>
    public void UpdateTrack()
    {
        bool basis52 = true;
        if (isTrack == basis52)
        {
            BlinkIndicator(indicatorNormal);
            // Find player.
            float deltaX = player.transform.position.x - indicatorNormal.transform.position.x;
            if ((deltaX > 0.03f) || (deltaX < -0.03f))
            {
                if (indicatorNormal.transform.position.x > player.transform.position.x)
                {
                    float xTemp = indicatorNormal.transform.position.x - (trackSpeead * Time.deltaTime);
                    Vector3 pos = indicatorNormal.transform.position;
                    pos.x = xTemp;
                    indicatorNormal.transform.position = pos;
                }
                else
                {
                    float xTemp = indicatorNormal.transform.position.x + (trackSpeead * Time.deltaTime);
                    Vector3 pos = indicatorNormal.transform.position;
                    pos.x = xTemp;
                    indicatorNormal.transform.position = pos;
                }
            }
            if (nowTime > trackTime)
            {
                isTrack = false;
                indicatorNormal.SetActive(true);
            }
            nowTime += Time.deltaTime;
        }
        else
        {
            if (isSpawn == false)
            {
                Vector3 pos = new Vector3();
                pos.x = indicatorNormal.transform.position.x;
                pos.y = obstacleHeight;
                pos.z = spawnPoint.transform.position.z;
                GameObject obj = (GameObject) Instantiate(obstacle, pos, Quaternion.identity);
                obj.SendMessage("SetObstacleType", obstacleType);
                obj.SendMessage("SetIndicator", this.gameObject);
                isSpawn = true;
            }
        }
    }
    /// <summary>
    /// Follows the player like UpdateTrack, but it never blinks and does not force the marker
    /// visible when tracking ends. The marker keeps whatever active state it already had, and the
    /// obstacle still spawns once at its x.
    /// </summary>
    public void UpdateHidden()
    {
        bool basis53 = true;
        if (isTrack == basis53)
        {
            // Find player.
            float deltaX = player.transform.position.x - indicatorNormal.transform.position.x;
            if ((deltaX > 0.03f) || (deltaX < -0.03f))
            {
                if (indicatorNormal.transform.position.x > player.transform.position.x)
                {
                    float xTemp = indicatorNormal.transform.position.x - (trackSpeead * Time.deltaTime);
                    Vector3 pos = indicatorNormal.transform.position;
                    pos.x = xTemp;
                    indicatorNormal.transform.position = pos;
                }
                else
                {
                    float xTemp = indicatorNormal.transform.position.x + (trackSpeead * Time.deltaTime);
                    Vector3 pos = indicatorNormal.transform.position;
                    pos.x = xTemp;
                    indicatorNormal.transform.position = pos;
                }
            }
            if (nowTime > trackTime)
            {
                isTrack = false;
            }
            nowTime += Time.deltaTime;
        }
        else
        {
            if (isSpawn == false)
            {
                Vector3 pos = new Vector3();
                pos.x = indicatorNormal.transform.position.x;
                pos.y = obstacleHeight;
                pos.z = spawnPoint.transform.position.z;
                GameObject obj = (GameObject) Instantiate(obstacle, pos, Quaternion.identity);
                obj.SendMessage("SetObstacleType", obstacleType);
                obj.SendMessage("SetIndicator", this.gameObject);
                isSpawn = true;
            }
        }
    }
    /// <summary>
    /// Turns the normal marker on and changes nothing else in the indicator's state.
    /// </summary>
    public void EnableIndicator()
    {
        indicatorNormal.SetActive(true);
    }
    /// <summary>
    /// Bomb type: like UpdateNormal, it blinks in place for trackTime, then shows the marker
    /// steadily and spawns the obstacle once.
    /// </summary>
    public void UpdateBomb()
    {
        bool basis54 = true;
        if (isTrack == basis54)
        {
            BlinkIndicator(indicatorNormal);
            if (nowTime > trackTime)
            {
                isTrack = false;
                indicatorNormal.SetActive(true);
            }
            nowTime += Time.deltaTime;
        }
        else
        {
            if (isSpawn == false)
            {
                Vector3 pos = new Vector3();
                pos.x = indicatorNormal.transform.position.x;
                pos.y = obstacleHeight;
                pos.z = spawnPoint.transform.position.z;
                GameObject obj = (GameObject) Instantiate(obstacle, pos, Quaternion.identity);
                obj.SendMessage("SetObstacleType", obstacleType);
                obj.SendMessage("SetIndicator", this.gameObject);
                isSpawn = true;
            }
        }
    }
    public void Main() {}
}
