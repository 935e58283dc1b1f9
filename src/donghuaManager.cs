/*
 * Plays one of nine named animation clips on a given object. The method called picks the stage
 * (one, two or three) and the car id 1 to 3 picks the clip. The static field is set in Start, so
 * it is null for callers that run before this component starts.
 */
using UnityEngine;

public class donghuaManager : MonoBehaviour {
		public static donghuaManager donghuamanager;
		// Use this for initialization
		void Start () {
			donghuamanager = this;
		}
		
		// Update is called once per frame
		void Update () {
		
		}
		//赛车播放动画
		//gameObj:player  saicheIds:1是transformer    2是gtr    3mstangMX5
		public void saicheAnimation1(GameObject gameObj,int saicheIds)
		{
				// Ids other than 1, 2 or 3 match no branch and play nothing.
				if(saicheIds == 1)
			{
	                gameObj.animation.Play("saiche1one");
				}
			else if(saicheIds == 2)
			{
					 gameObj.animation.Play("saiche2one");
				}
			else if(saicheIds == 3)
			{
					 gameObj.animation.Play("saiche3one");
				}
			
			}
		//赛车播放动画2
		public void saicheAnimation2(GameObject gameObj,int saicheIds)
	{
			if(saicheIds == 1)
		{
			gameObj.animation.Play("saiche1two");
			}
		else if(saicheIds == 2)
		{
				gameObj.animation.Play("saiche2two");
			}
		else if(saicheIds == 3)
		{
				gameObj.animation.Play("saiche3two");
			}
		
		}
		//赛车播放动画3
		public void saicheAnimation3(GameObject gameObj,int saicheIds)
	{
			if(saicheIds == 1)
		{
			gameObj.animation.Play("saiche1three");
			}
		else if(saicheIds == 2)
		{
				gameObj.animation.Play("saiche2three");
			}
		else if(saicheIds == 3)
		{
				gameObj.animation.Play("saiche3three");
			}
		
		}
}
