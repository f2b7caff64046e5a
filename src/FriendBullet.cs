/*
 * Drives a player-side projectile: each unpaused frame it moves along its local back axis, spins
 * its model and is removed past a z limit. Once a hit is flagged it stops advancing and is
 * destroyed after a short timer. Enemy contact in OnTriggerEnter sets that flag for splash rounds,
 * which also show an effect and widen their collider. Shockwave rounds pass through enemies and
 * instead set the flag when crossing their own z limit. Other rounds are destroyed on contact.
 */
using UnityEngine;


[System.Serializable]
public class FriendBullet : MonoBehaviour {

	public eFriendBulletType friendBulletType;
	public float  bulletSpeed        = 1;
	public float  transition;
	public float  checkPoint         = -85.0f;
	public float  shotDamage         = 10;
	public bool   isRotateX;
	public bool   isRotateY;
	public bool   isRotateZ;
	public bool   isRotateRev;
	public float  rotationSpeed      = 10;
	public Transform model;

	public AudioClip shotSound;
	public AudioClip hitSound;
	public GameObject soundManager;

	public float  nowTime;
	public float  endTime          = 0.45f;
	public bool   isHit;
	public float  splashSize       = 3.5f;
	public GameObject splashEffect;
	public SphereCollider sphere;

	public float shockwaveCheck 	= -60.0f;

	public void Awake () {

		// Any inspector value is replaced here, though SetSpeed can still change it later.
		bulletSpeed  = 20;
		rotationSpeed += Random.Range(5.0f, 10.0f);

		soundManager = GameObject.Find ("SoundManager");
		
		if (soundManager == null)
			Debug.LogError ("FriendBullet::Awake() soundManager is NULL!");
		if( friendBulletType == eFriendBulletType.Splash )
		{
			sphere = (SphereCollider) this.gameObject.GetComponent(typeof (SphereCollider));	
		}
	}
	
	public void Update () {
		bool isgo = true;
		if( (GameSceneInfo.GameSceneType & GameSceneInfo.GST_PAUSE) == GameSceneInfo.GST_PAUSE )
		{
			return;
		}

		// isgo is always true, so this tests isHit. With endTime 0.45 and 0.1s frames, nowTime
		// reaches 0.5 on the fifth frame and the sixth frame destroys the bullet.
		if( isHit == isgo )
		{
			if( nowTime > endTime )
				Destroy (this.gameObject);
			nowTime += Time.deltaTime;

			if( friendBulletType == eFriendBulletType.Splash )
			{
				// A hit splash round keeps shifting in z by the decrypted per-frame play distance.
				float pos = this.transform.position.z + JTool.DecryptFloat(GameSceneInfo.PlayDistanceDelta);

				Vector3 p = this.transform.position;
				p.z = pos;
				this.transform.position = p;
			}
		}
		else
		{
			// Scaling by deltaTime keeps travel frame-rate independent.
			transition = Time.deltaTime * bulletSpeed;
			this.transform.Translate (Vector3.back * transition);
		}
		
		////////////////////////////////////
		// 탄환 회전.
		if( isRotateX == true )
		{
			// Only the first enabled axis spins, at a fixed amount per frame.
			if( isRotateRev == true )
				model.transform.Rotate( new Vector3(-rotationSpeed ,0.0f, 0.0f) );
			else
				model.transform.Rotate( new Vector3( rotationSpeed ,0.0f, 0.0f) );
		}
		else if( isRotateY == true )
		{
			if( isRotateRev == true )
				model.transform.Rotate( new Vector3(0.0f ,-rotationSpeed, 0.0f) );
			else
				model.transform.Rotate( new Vector3(0.0f , rotationSpeed, 0.0f) );
		}
		else if( isRotateZ == true )
		{
			if( isRotateRev == true )
				model.transform.Rotate( new Vector3(0.0f , 0.0f, -rotationSpeed) );
			else
				model.transform.Rotate( new Vector3(0.0f , 0.0f, rotationSpeed) );
		}
		
		////////////////////////////////////
		// Bullet 삭제.
		if( friendBulletType == eFriendBulletType.Shockwave )								// 충격파 타입일 경우.
		{
			// The isHit check restarts the timer only once.
			if( this.transform.position.z < shockwaveCheck && isHit == false )
			{
				nowTime = 0;
				isHit = true;
			}
		}
		else
		{
			if (this.transform.position.z < checkPoint )
				Destroy (this.gameObject);
		}
	}

	public void OnTriggerEnter(Collider other) {
		if (other.tag == "Enemy") {
			if( friendBulletType == eFriendBulletType.Splash)					// 유탄 타입일 경우.
			{
				nowTime = 0;
				isHit = true;
				if( splashEffect != null )
					splashEffect.SetActive(true);
				if( sphere != null )
					sphere.radius = splashSize;
			}
			else if( friendBulletType== eFriendBulletType.Shockwave)		// 충격파 타입일 경우.
			{
				// 통과한다.
			}
			else															// 일반 타입일 경우.
			{
				Destroy(this.gameObject);
			}

			// The hit sound plays for every enemy contact, whatever the bullet type.
			soundManager.SendMessage ("PlaySoundEffect", hitSound);
		}
		else if( other.tag == "Obstacle")
		{
		}
	}

	public void SetSpeed(float speed) {
		bulletSpeed = speed;
	}

	public void SetDamage(int damage) {
		shotDamage = damage;
	}
}
