using UnityEngine;

[System.Serializable]
public class ChangeScene : MonoBehaviour {
	
	/* 체인지할 씬 이름 */
	public string sceneName; // 다음 스테이지
	
	public ChangeScene()
	{
		sceneName = "HomeScene";
	}
	
	public virtual void FixedUpdate ()
	{
		// Android 일 경우 
	    if(Application.platform == RuntimePlatform.Android)
	    {
	     	// back 키가 눌렸을 경우
	      	if(Input.GetKey(KeyCode.Escape))
      		    Application.LoadLevel(sceneName); // 씬 이동
    	}
	}
	
	public virtual void Main()
	{
	}
}
