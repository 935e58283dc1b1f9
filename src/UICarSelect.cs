/*
 * Runs a car picker that slides one car into view at a time, driven by the arrow buttons on
 * UI_xuanchemanager and by horizontal touch swipes read each frame. initCar parks every car at the
 * side spot and shows the first one. nextCar and prevCar move curIndex and hand over to changeCar,
 * which tweens the old car out and the new one in, then asks UI_xuanchemanager to refresh its
 * panel for curIndex. shuxingpeizhi saves the chosen unlocked car's settings to PlayerPrefs and
 * then loads the scene picked by the "moshi" value.
 */
using UnityEngine;

public class UICarSelect : MonoBehaviour {
	public static UICarSelect uiCarSelect;

	public int curIndex;
	Transform curSelect;
	Vector3 normalPosition = new Vector3(70, -11.86279f,38.69955f);
	Vector3 showPosition = new Vector3(-9.277785f, -11.86279f,38.69955f);

	public int carQuantity = 1;
	Transform[] cars;
	Vector3 hidePosition;
	Vector2 oldLocal;
	bool teached;

	void Awake()
	{
		
		
	}
	
	// Use this for initialization
	void Start () {
		// Set before initCar, because changeCar calls showCarProperty, which reads curIndex
		// through this static field.
		uiCarSelect =this;
		initCar ();
	}
	
	public void initCar(){
		GameObject[] objCars = new GameObject[carQuantity];
		for(int i=0;i<carQuantity;i++){
			// Cars are found by name from "car0" up to "car" plus carQuantity-1; with carQuantity
			// 3 that is car0, car1 and car2.
			objCars[i]= GameObject.Find("car"+i);
		}
		
		cars = new Transform[objCars.Length];
		for(int i=0;i<objCars.Length;i++){
			cars[i] = objCars[i].transform;
			cars[i].position = normalPosition;
		}
		
		curIndex = 0;
		curSelect = null;
		// curSelect is null here, so changeCar skips the slide-out and only brings car 0 in.
		changeCar(true);
	}
	
	void changeCar(bool formRight){
		
		if(curSelect != null){
			Vector3 hidePos=new Vector3(0,0,0);
			if(formRight){
				// Going to the next car sends the old one 70 units left of the show spot (x about
				// -79.3) while the new one enters from normalPosition; going back mirrors this.
				hidePos = new Vector3(showPosition.x-70,showPosition.y,showPosition.z);
			}else{
				hidePos = new Vector3(showPosition.x+70,showPosition.y,showPosition.z);
			}
			iTween.MoveTo(curSelect.gameObject,hidePos,1.0f);
		}
		// curIndex must already hold the new index, since showCarProperty reads it to fill the
		// panel.
		curSelect = cars[curIndex];
		if(formRight){
			curSelect.position = normalPosition;
		}else{
			curSelect.position = new Vector3(showPosition.x-70,showPosition.y,showPosition.z);
		}
		iTween.MoveTo(curSelect.gameObject,showPosition,1.0f);
		UI_xuanchemanager.ui_xuanchemanager.showCarProperty();
	}
	
	public void nextCar(){
		// Stops at the last car; there is no wrap-around.
		if(curIndex == cars.Length-1)return;
		curIndex = Mathf.Min(curIndex+1,cars.Length-1);
		changeCar(true);
	}
	
	public void prevCar(){
		if(curIndex == 0)return;
		curIndex = Mathf.Max(curIndex-1,0);
		changeCar(false);
	}
	
	// Update is called once per frame
	void Update () {
		handSlidingControl ();
	}
	
	public void handSlidingControl(){
		if(Input.touchCount >=1)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				oldLocal.x = Input.GetTouch(0).position.x;
				oldLocal.y = Input.GetTouch(0).position.y;
				teached = true;
			}
			else if(Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
			{
				teached = false;
			}
			
		}
		if(teached)
		{
			// A drag of more than 100 pixels to the right shows the previous car, and one to the
			// left shows the next; clearing teached allows one change per touch.
			if(Input.GetTouch(0).position.x-oldLocal.x>100)
			{
				oldLocal.x = Input.GetTouch(0).position.x;
				teached=false;
				prevCar();
			}
			else if((oldLocal.x-Input.GetTouch(0).position.x)>100)
			{
				oldLocal.x=Input.GetTouch(0).position.x;
				teached=false;
				nextCar();
			}
		}
	}
	
	public void xuchekaishiGo(){
		
		shuxingpeizhi();
		 
	}
	public void shuxingpeizhi(){
		// Only indices 0 to 2 can start, and each one only once its "lockcar" key (index plus one)
		// is 1, as buycar sets it; otherwise nothing happens. playerHP stores 1, 2 or 3 to match
		// the index.
		if(curIndex == 0 && PlayerPrefs.GetInt("lockcar1") ==1)
		{
			PlayerPrefs.SetInt("carID",1);
			PlayerPrefs.SetString("cheHP",UI_xuanchemanager.ui_xuanchemanager.lifeshow.text);
			PlayerPrefs.SetInt("playerHP",1);
			jinrumoshi();
		}
		else if (curIndex == 1 && PlayerPrefs.GetInt("lockcar2") ==1)
		{
			PlayerPrefs.SetInt("carID",2);
			PlayerPrefs.SetString("cheHP",UI_xuanchemanager.ui_xuanchemanager.lifeshow.text);
			PlayerPrefs.SetInt("playerHP",2);
			jinrumoshi();
		}
		else if (curIndex == 2 && PlayerPrefs.GetInt("lockcar3") ==1)
		{
			PlayerPrefs.SetInt("carID",3);
			PlayerPrefs.SetString("cheHP",UI_xuanchemanager.ui_xuanchemanager.lifeshow.text);
			PlayerPrefs.SetInt("playerHP",3);
			jinrumoshi();
		}
	}
	public void jinrumoshi(){
		// "moshi" 1 (from playGame) loads the race scene and 2 (from showGame) loads the shop; any
		// other value loads nothing.
		if(PlayerPrefs.GetInt("moshi")==2)
		{
			Application.LoadLevel("shopScene");
		}
		else if(PlayerPrefs.GetInt("moshi")==1)
		{
			Application.LoadLevel("testScene");
		}
	}
}
