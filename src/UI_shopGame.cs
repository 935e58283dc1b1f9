/*
 * Runs the power-up shop. A swipe changes propId, which picks the item, scrolls the item bar and
 * enlarges the chosen card. buydaoju spends gold on that item and raises its stored count. Gold
 * and counts are read once into fields at Start and written back to PlayerPrefs after each
 * purchase.
 */
using UnityEngine;

public class UI_shopGame : MonoBehaviour {
	
	public GameObject movePropHurdleObj;
	public GameObject[] scaleProp;
	public int propId;
	Vector2 oldLocalm;
	bool teachedm;
	
	public UILabel uiqian;
	public UILabel uichongji;
	public UILabel uichongjishu;
	public UILabel uitie;
	public UILabel uitieshu;
	public UILabel uidun;
	public UILabel uidunshu;
	/// <summary>
	/// Prices by propId: 0 is "chong", 1 is "tie" and 2 is "dun".
	/// </summary>
	public int[] buyjia ={500,500,500};
	int ichongjishu;
	int itieshu;
	int idunshu;
	public int iGold;
	public GameObject[] yinxiao;
	public GameObject[] beijingyinxiao;
	// Use this for initialization
	void Start () {
		initialshowGame ();
		kaiguanyinxiao();
	}
	
	// Update is called once per frame
	void Update () {
	daojumove();
	// Called every frame, so the bar tweens toward the spot for the current propId even when
	// daojumove skips movePropObj.
	movePropObj();
	}
	
	
	public void enterGame(){
	
		Application.LoadLevel ("testScene");
	}
	//返回到选车界面
	public void backxuanche(){
		
		Application.LoadLevel ("xuanche");
	}
	
	//道具item栏的移动
	public void movePropObj()
	{
	// Each item is 420 units wide, so propId 2 places the bar at x -840.
	Vector3 endPos = new Vector3(-420*propId,0,0);
	TweenPosition.Begin(movePropHurdleObj,0.3f,endPos);
	}
	//判断滑动
	public void daojumove(){
	if(Input.touchCount >=1)
	{
	if(Input.GetTouch(0).phase == TouchPhase.Began)
	{
	oldLocalm.x = Input.GetTouch(0).position.x;
	oldLocalm.y = Input.GetTouch(0).position.y;
	teachedm = true;
	}	else if(Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
	{
		teachedm = false;
		}
	}
	if(teachedm)
	{
	// Dragging right by more than 100 pixels selects the previous item and dragging left selects
	// the next; propId is clamped to the range 0 to scaleProp.Length-1.
	if(Input.GetTouch(0).position.x-oldLocalm.x>100)
	{
	oldLocalm.x = Input.GetTouch(0).position.x;
	propId--;
	if(propId <=0){
	propId=0;
	daojuFD();
	}
	else{
	movePropObj();
	daojuFD();	
	}
	teachedm =false;
	}
	else if ((oldLocalm.x-Input.GetTouch(0).position.x) > 100){
	oldLocalm.x=Input.GetTouch(0).position.x;
	propId++;
	
	if(propId >= scaleProp.Length-1){
	propId=scaleProp.Length-1;
	daojuFD();
	}
	else{
	movePropObj();
	daojuFD();
	}
	teachedm=false;
	}	
	}
	
	}
	
	public void daojuFD(){
		for (int i=0;i<scaleProp.Length;i++)
		{
			if(i==propId)
			{
				Vector3 end = new Vector3(1,1,1);
				// The chosen card grows to full size and the others shrink to 0.7, each over 0.3
				// seconds.
				TweenScale.Begin(scaleProp[i],.3f,end);
			}
			else
			{	Vector3 end = new Vector3(0.7F,0.7F,1);
				TweenScale.Begin(scaleProp[i],.3f,end);
			}
			
		}
	}
	public void initialshowGame(){
	// The price labels are fixed text and are not read from buyjia.
	uichongji.text = "500";
	uitie.text = "500";
	uidun.text = "500";
	uichongjishu.text = ""+PlayerPrefs.GetInt("chong");
	uitieshu.text = ""+PlayerPrefs.GetInt("tie");
	uidunshu.text = ""+PlayerPrefs.GetInt("dun");
	uiqian.text = ""+PlayerPrefs.GetInt("gold");
	ichongjishu = PlayerPrefs.GetInt("chong");
	itieshu= PlayerPrefs.GetInt("tie");
	idunshu = PlayerPrefs.GetInt("dun");
	iGold = PlayerPrefs.GetInt("gold");	
	}
	public void buydaoju(){
		// Uses the cached iGold, so gold changed in PlayerPrefs after Start is not seen here. With
		// 1200 gold, two buys succeed and the third is refused.
		if(iGold >= buyjia[propId])
		{
			iGold = iGold - buyjia[propId];
		PlayerPrefs.SetInt("gold",iGold);
		uiqian.text = ""+PlayerPrefs.GetInt("gold");
			switch(propId)
			{
				 case 0:
					ichongjishu++;
					PlayerPrefs.SetInt("chong",ichongjishu);
					uichongjishu.text = ""+PlayerPrefs.GetInt("chong");
					break;
				case 1:
					itieshu++;
					PlayerPrefs.SetInt("tie",itieshu);
					uitieshu.text = ""+PlayerPrefs.GetInt("tie");
					break;
				case 2:
					idunshu++;
					PlayerPrefs.SetInt("dun",idunshu);
					uidunshu.text = ""+PlayerPrefs.GetInt("dun");
					break;
				default:
					break;
			}
		}
	}
	public void kaiguanyinxiao(){
		for (int i = 0; i < yinxiao.Length; i++) {
			yinxiao[i].GetComponent<UIButtonSound>().volume =PlayerPrefs.GetInt("jingyin");
		}
		for (int i = 0; i < beijingyinxiao.Length; i++) {
			beijingyinxiao[i].audio.volume = PlayerPrefs.GetInt("jingyin");
		}
	}
}
