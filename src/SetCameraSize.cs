/*
 * Sets the attached camera's orthographicSize from the screen's height-to-width ratio, and
 * recomputes it whenever Update sees the resolution change.
 */
using UnityEngine;

[System.Serializable]
public class SetCameraSize : MonoBehaviour
{ 
	public Camera 	mainUICamera;

	public float	localScreenHeight;
	public float	localScreenWidth;

	public virtual void Awake()
	{
		localScreenHeight = 0;
		localScreenWidth = 0;
		mainUICamera = (Camera)GetComponent<Camera>();
		
		SetUICameraSize();
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		if(Screen.height != localScreenHeight || Screen.width != localScreenWidth)
			SetUICameraSize();
	}
	
	public virtual void SetUICameraSize()
	{
		localScreenHeight = Screen.height;
		localScreenWidth = Screen.width;

		Debug.Log(localScreenHeight);
		Debug.Log(localScreenWidth);

		// The ratio times 100 is snapped by its last digit: 1 to 5 become 5, and 6 to 9 round up
		// to the next ten. For example, 720/1280 gives 56.25, so the digit is 6.25, the result is
		// 60 and the size is 0.6.
		float size = (localScreenHeight / localScreenWidth) * 100; 
		float dev = size%10; 

		// 끝자리가 XX'0' 된 형식만...
		size -= dev;
		if(1 <= dev && dev <= 5)
			dev = 5;
		else if(6 <= dev && dev <= 9)
			dev = 10;
		
		size += dev;

		mainUICamera.orthographicSize = size/100;
		Debug.Log(mainUICamera.orthographicSize);
	}
}
