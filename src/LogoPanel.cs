/*
 * Shows a centered logo splash drawn at an 800x480 design resolution, then leaves for the next
 * scene. Start centers the logo in design coordinates, OnGUI draws it through a scaling GUI
 * matrix, and Update advances nowTime and loads a scene once it passes checkTime.
 */
using UnityEngine;

[System.Serializable]
public class LogoPanel : MonoBehaviour {
	public float nowTime;
	public float checkTime = 0.5f;

	public Texture2D texLogo;
	public Texture2D textureUnity;
	
	public float orgScreenWidth  = 800f;
	public float orgScreenHeight = 480f;
	public Vector3 scale;
	public Matrix4x4 svMat = Matrix4x4.identity;
	
	public int x;
	public int y;
	
	public virtual void OnGUI (){
        scale.x = Screen.width / orgScreenWidth;
        scale.y = Screen.height / orgScreenHeight;
        scale.z = 1;
        svMat = GUI.matrix;
        
        // Maps design coordinates onto the real screen, e.g. 1600x960 gives a scale of 2; the
        // saved matrix is restored right after so other GUI drawing is unaffected.
        GUI.matrix = Matrix4x4.TRS( Vector3.zero, Quaternion.identity, scale );
        GUI.Label( new Rect( x, y, texLogo.width, texLogo.height), texLogo ); 
        GUI.matrix = svMat;
	} // end OnGUI
	
	public virtual void Start ()
	{
		nowTime = 0;
        
        // Centers the logo in design space, e.g. a 200x100 texture gives x=300, y=190.
        x = (int)(( orgScreenWidth - texLogo.width ) / 2);
        y = (int)(( orgScreenHeight - texLogo.height ) / 2);
	} // end Start
	
	// Update is called once per frame
	public virtual void Update (){
		// A stored mFlashScene of 100 loads FlashScene and resets the key to 0 so it shows once;
		// any other value, including the default 1, loads HomeScene.
		if( nowTime > checkTime )
		{           
            if( PlayerPrefs.GetInt( "mFlashScene", 1 ) == 100 ) {
                Application.LoadLevel( "FlashScene" );
                PlayerPrefs.SetInt( "mFlashScene", 0 );
            }
            else
                Application.LoadLevel( "HomeScene" );
		}
        else if( nowTime > 2.0f )
        {
            texLogo         = textureUnity;
            Camera cam      = (Camera)GetComponent( typeof( Camera ) );
            cam.camera.backgroundColor = new Color( 0, 0, 0 );
            
            x = (int)(( orgScreenWidth - texLogo.width ) / 2);
            y = (int)(( orgScreenHeight - texLogo.height ) / 2);
        }
        
        nowTime  += Time.deltaTime;
	} // end Update
}
