// Bullet.cs
using UnityEngine;

[System.Serializable]
public class Bullet : MonoBehaviour
{
	public float translation;
	
	public bool  isRotate;
	public float bulletSpeed;	// 이동 속도	
	public float checkPoint;	// 삭제 가능 좌표
	
	public float rotationSpeed;	// 발사체 회전 속도
	
	// (Transform 계열)
	public Transform model;		// 모델 (적이 애니메이션을 주기 위해 가지고 있음)
	
	// (AudioClip 계열)
	public AudioClip 	shotSound;		// 발사 소리
	public AudioClip	hitSound;		// 적 충돌 소리
	
	public GameObject soundManager;
	
	public Bullet()
	{
		bulletSpeed  = 35.0f;
		checkPoint   = -85.0f;
		rotationSpeed = 10.0f;
	}

	public virtual void Awake ()
	{
		// Each bullet gets a spin speed between 15 and 20 degrees per frame. This rate depends on
		// frame rate because it is not scaled by deltaTime.
		rotationSpeed += Random.Range(5.0f, 10.0f);
		
		// 모델이 없을 경우 애니메이션을 할 수 없으므로, 에러로 처리
		if(model == null) Debug.LogError("Bullet::Awake - model is null.");
		
		// The sound manager is only looked up in the PlayStage scene. Everywhere else soundManager
		// stays null, and Start then skips the shot sound.
		if(Application.loadedLevelName == "PlayStage"){
			// ---------------------------- //
		  	// (필요함) 싱글톤 스타일로 사운드 매니저를 찾는다. (경고를 위해서 일단은 오브젝트를 가져옵니다.)
		  	soundManager = GameObject.Find("SoundManager");
		  	if(soundManager == null)  Debug.LogError("Bullet::Awake() soundManager is NULL!");
		}
	}

	public virtual void Start ()
	{
		if(soundManager != null)
		{
			soundManager.SendMessage("SetEffectVolume", (float)0.7);
			soundManager.SendMessage("PlaySoundEffectTune", shotSound);
		}
	}

	public virtual void Update ()
	{
		var checkActiveCharacter 	= true;
			
		// 씬이 일시정지 상태라면 (PAUSE)		
		if((GameSceneInfo.GameSceneType & GameSceneInfo.GST_PAUSE) == GameSceneInfo.GST_PAUSE) return;
		
		// (중요) 이동 방식
		translation = -bulletSpeed * Time.deltaTime;
		transform.Translate(0,0,translation);
		// ----------------------------------- //
		
		if(isRotate == checkActiveCharacter)
			model.transform.Rotate(new Vector3(0, rotationSpeed, 0));


		// ----------------- //
		// (중요) 삭제
		// ----------------- //
		if(transform.position.z < checkPoint)
			Destroy(gameObject);
	}

	public virtual void OnTriggerEnter (Collider other)
	{
		// 적에게 부딪혔을 경우, 
		if(other.tag == "Enemy")
		{		
			Destroy(gameObject);
		}
		// 보물상자와 부딪혔을 경우,
		else if(other.tag == "CoinBox")
		{			
			Destroy(gameObject);
		}
		else if(other.tag == "Obstacle")
		{
			Destroy(gameObject);
		}		
	}
	
	/* ---------------------- 추가 되는 곳 --------------------- */
	/* 이부분은 추가적으로 생성되는 메소드 부분입니다. */
	
	// 날라가는 속도를 재설정
	public virtual void SetBulletSpeed (float speed)
	{
		bulletSpeed = speed;
	}

	public virtual void Main()
	{		
	}
}
