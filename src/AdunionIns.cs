/*
 * Wraps an Android Java ad class behind a lazily created singleton. InitAdunionInsCs looks up that
 * class, fetches the current Unity activity and passes it to the Java init method. Every other
 * method is a single static call through the stored class handle, so each one must come after
 * init.
 */
using UnityEngine;

public class AdunionIns
{
	private AndroidJavaClass mAdUnionCls;
	// You should add here all functions for adunion. 
	private static AdunionIns mInstrance = null;
	public static AdunionIns Instance
	{
		get
		{
			if(mInstrance ==null)
			{
				mInstrance = new AdunionIns();
			}
			
			return mInstrance;
		}
	}

	public void InitAdunionInsCs()
	{
		// This is a java Class.
		mAdUnionCls = new AndroidJavaClass( "com.freeworld.unions.JoyAd4Unity" );

		// The using blocks dispose the temporary Java references once init has received the
		// activity, while mAdUnionCls is kept for later calls.
		using ( AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" ) )
		{
			using ( AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic< AndroidJavaObject >( "currentActivity" ) )
			{
				mAdUnionCls.CallStatic( "InitAdunionUnity",  obj_Activity );
			}
		}
	}

	public void ShowFullScreenAdCs(string adpoint)
	{
		mAdUnionCls.CallStatic("ShowAd", adpoint);
	}

	public void ShowBannerAdCs( int position )
	{
		mAdUnionCls.CallStatic( "ShowBannerAd", position );
	}

	public void CloseBannerAdCs()
	{
		mAdUnionCls.CallStatic( "CloseBannerAd" );
	}
	
	public void DestroyAdsCs()
	{
		mAdUnionCls.CallStatic( "DestroyAds");
	}

	public void ShowPrizeCs(int position, int dragable)
	{
		mAdUnionCls.CallStatic( "ShowPrize", position,dragable );
	}
	
	public void ClosePrizeCs()
	{
		mAdUnionCls.CallStatic( "ClosePrize");
	}
}
