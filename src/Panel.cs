/*
 * A spare panel parents itself to the object tagged "Player" and sends it "RequestBulletObj";
 * SetBulletObj stores the bullet object that is handed back. Once its "appear" clip ends, it fires
 * a pair of bullets from its left and right points every PanelShotDelay. It destroys itself after
 * panelTime. Both timers stop while the scene is paused or in death.
 */
using UnityEngine;

/// <summary>
/// Panel : プレイヤーの予備パネルの挙動
/// </summary>
public class Panel : MonoBehaviour
{
    public ePanelState panelState;
    public float panelTime;                // パネル内時間
    public GameObject panelObj;     // 表示オブジェクト
    public Transform panelShotLeft;    // 射撃位置左
    public Transform panelShotRight;   // 射撃位置右
    public float nowTime;				   // 開始から現在までの時間 
    public float nowShotTime;				// 現在射出時間

    public GameObject player;				// プレイヤーの情報
    public GameObject bulletObj;			// 弾丸 表示オブジェクト

    void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        if( player == null ) Debug.LogError("Panel::Awake - player is null.");
        player.SendMessage("RequestBulletObj", this.gameObject);
        transform.parent = player.transform;
        if (panelObj == null) Debug.LogError("Panel::Awake - panel is null.");
        panelState = ePanelState.Appear;
    }

    void Start()
    {
        bool tempBool = true;
        panelObj.animation.Play();
        nowTime = 0;
        nowShotTime = 0;
        // The bonuses add percentages of the base time: base 10 with SA_ExtTimePanel 20 adds 2,
        // and a Witch with ability 50 adds 5. The passive adds the whole base again, for a total
        // of 27.
        panelTime = GameSceneInfo.PanelTime;
        //SA: 予備パネル滞在時間延長        
        if (GameSceneInfo.SA_ExtTimePanel > 0) panelTime += GameSceneInfo.PanelTime * GameSceneInfo.SA_ExtTimePanel * 0.01f;
        //PA: 予備パネル滞在時間延長
        if ((GameSceneInfo.PlayerType == ePlayerType.Witch)) {
            panelTime += GameSceneInfo.PanelTime * GameSceneInfo.PlayerSpecialAbility * 0.01f;
        }
        // passive: 予備パネル滞在時間延長
        if (GameSceneInfo.passiveIncItemTime == tempBool)
        { 
            panelTime += GameSceneInfo.PanelTime;
        }
    }

    void Update()
    {
        bool TBool = true;
        if ((GameSceneInfo.GameSceneType & GameSceneInfo.GST_PAUSE) == GameSceneInfo.GST_PAUSE ||
            (GameSceneInfo.GameSceneType & GameSceneInfo.GST_DEATH) == GameSceneInfo.GST_DEATH ) return;

        // When "appear" is not playing, the cross-fade to "shoot" is requested again every frame.
        if( !panelObj.animation.IsPlaying("appear") ) panelObj.animation.CrossFade("shoot",0.2f);
        if (panelObj.animation.IsPlaying("shoot") == TBool) {
            // 射出
            if (nowShotTime >= GameSceneInfo.PanelShotDelay)
            {
                // Subtracting the delay instead of zeroing keeps the leftover time, so the firing
                // rate stays steady despite uneven frames.
                nowShotTime -= GameSceneInfo.PanelShotDelay;
                Instantiate(bulletObj, panelShotLeft.position, Quaternion.identity);
                Instantiate(bulletObj, panelShotRight.position, Quaternion.identity);
            }
            nowShotTime += Time.deltaTime;
        }

        // 時間でフレームアウト
        if (nowTime > panelTime) Destroy(this.gameObject);
        // The check runs before this increment, so destruction happens on the first frame after
        // nowTime exceeds panelTime.
        nowTime += Time.deltaTime;
    }

    /// <summary>
    /// Bullet情報
    /// </summary>
    /// <param name="obj"></param>
    public void SetBulletObj(GameObject obj)
    {
        // A null argument leaves any earlier bulletObj in place.
        if (obj == null) Debug.LogError("Panel::SetBulletObj - bulletObj is null.");
        else bulletObj = obj;
    }
}
