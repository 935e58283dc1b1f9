/*
 * Puts a demo ad menu on screen. Awake initializes the shared AdunionIns singleton before any
 * button can be pressed, OnGUI draws full-width 80-pixel buttons that each pass a placement name
 * or banner position to that singleton, and Update destroys the ads and quits on Escape or Home.
 * AdUnionBannerPos holds the integer codes used as banner positions.
 */
using UnityEngine;

// You should add AdunionEntry.cs to your scene, it is a demo cs for adunion. 

public class AdUnionBannerPos  
{  
	/// <summary>
	/// The nine codes run from 0 to 8 and are passed unchanged as the int argument of
	/// ShowBannerAdCs.
	/// </summary>
	public const int POS_LEFT_TOP    = 0; 
	public const int POS_MID_TOP     = 1;
	public const int POS_RIGHT_TOP   = 2;
	public const int POS_LEFT_MID    = 3;
	public const int POS_MID_MID     = 4;
	public const int POS_MID_RIGHT   = 5;
	public const int POS_LEFT_BOTTOM = 6;
	public const int POS_MID_BOTTOM  = 7;
	public const int POS_RIGHT_BOTTOM= 8;
}   

public class AdunionEntry : MonoBehaviour {

	long mPreTime ;
	long mCurTime;
	long mFps=0;

	void Awake()
	{
		// This runs in Awake so the Java class handle exists before OnGUI's first button press,
		// because every other AdunionIns method calls through that handle.
		AdunionIns.Instance.InitAdunionInsCs ();
	}

	void Start () {
	
	}

	// Show ads on screen.
	void OnGUI ()     
	{
		// GUILayout.Button returns true only in the event pass where the click lands, so each
		// press sends one request.
		if( GUILayout.Button("Show game start ad", GUILayout.Height( 80 ), GUILayout.Width( Screen.width ) ) )
		{
			AdunionIns.Instance.ShowFullScreenAdCs("gamestart");
		}

		if( GUILayout.Button("Show game pause ad", GUILayout.Height( 80 ), GUILayout.Width( Screen.width ) ) )
		{
			AdunionIns.Instance.ShowFullScreenAdCs("gamepause");
		}

		if( GUILayout.Button("Show game exit ad", GUILayout.Height( 80 ), GUILayout.Width( Screen.width ) ) )
		{
			AdunionIns.Instance.ShowFullScreenAdCs("gameexit");
		}

		if( GUILayout.Button("Show game gift", GUILayout.Height( 80 ), GUILayout.Width( Screen.width ) ) )
		{
			AdunionIns.Instance.ShowFullScreenAdCs("gamegift");
		}

		if( GUILayout.Button("Show default", GUILayout.Height( 80 ), GUILayout.Width( Screen.width ) ) )
		{
			AdunionIns.Instance.ShowFullScreenAdCs("gamedefault");
		}

		if( GUILayout.Button("Show banner ad", GUILayout.Height( 80 ), GUILayout.Width( Screen.width ) ) )
		{
		AdunionIns.Instance.ShowBannerAdCs(AdUnionBannerPos.POS_LEFT_BOTTOM);
		}

		GUILayout.Label( "Joymeng adunion for unity."  );
	}


	
	// Update is called once per frame
	void Update () {
		if( Input.GetKeyDown( KeyCode.Escape ) || Input.GetKeyDown( KeyCode.Home ) )
		{
			// The ads are destroyed before Application.Quit so the Java side is told before the
			// app exits.
			AdunionIns.Instance.DestroyAdsCs();
			Application.Quit ();
		}
	
	}
}
