/*
 * Tracks the timed power-ups and places gold and pickups on roads. propArithmetic starts
 * invincibility or the magnet by raising its flags. Update then counts each effect through 12
 * seconds of gamestate 1 before clearing it. The static propManager is set in Start, so other
 * scripts must not use it earlier.
 */
using UnityEngine;

public class PropManager : MonoBehaviour 
{
    public static PropManager propManager;
    public bool playerCarInvincible;
    public bool playerCarMagnet;
    public float invTime;
    public bool invbool;
    public float magTime;
    public bool magbool;
	// Use this for initialization
	void Start () 
    {
        propManager = this;
	}
	
	// Update is called once per frame
	void Update () 
    {
        invincibleTime();
        magnetTime();
	}

    public void initializeGoldManager(string str, float dairu)
    {
        GameObject road = GameObject.Find(str);
        
        // Gold is placed only on roads whose roadWhetherGold is 0. The count is dairu divided by
        // ten times linshijia, rounded down, so dairu 100 with linshijia 2 gives 5.
        if (road.GetComponent<RoadProperty>().roadWhetherGold == 0)
        {
            GoldManager.goldmanager.createGold(str, Mathf.FloorToInt(dairu / (GoldManager.goldmanager.linshijia * 10)));
        }
    }
    public void initializedaojuManager(string str)
    {
        GameObject road = GameObject.Find(str);
        
        if (road.GetComponent<RoadProperty>().roadWhetherProp == 0)
        {
            // The int overload of Random.Range excludes the upper bound, so each of the three
            // pickups has an equal chance.
            int field = UnityEngine.Random.Range(0, 3);
            if (field==0)
            {
                GoldManager.goldmanager.createmagnet(str);
            }
            else if (field == 1)
            {
                GoldManager.goldmanager.createsprint(str);
            }
            else if (field == 2)
            {
                GoldManager.goldmanager.createInvincible(str);
            }
        }
    }
    //得把道具的ID传过来
    public void propArithmetic(int propID)
    {
        // 1 starts invincibility and 2 starts the magnet; other IDs change nothing. Calling again
        // during an effect keeps its elapsed time.
        if (propID == 1)
        {
            playerCarInvincible = true;
            invbool = true;
           
        }
        else if (propID == 2)
        {
            playerCarMagnet = true;
            magbool = true;
            
        }

    }

    public void invincibleTime()
    {
        if (invbool&&GameController.gameController.gamestate==1)
        {
            EffectsManager.effectsManager.invincibleShield(true);
            invTime=invTime+Time.deltaTime;
            UI_daojutime.ui_daojutime.duntime();
            // invTime is in seconds and resets to 0 at the end, so the next pickup gets a full 12
            // seconds.
            if (invTime > 12)
            {
                EffectsManager.effectsManager.invincibleShield(false);
                UI_daojutime.ui_daojutime.duntime();
                invTime=0;
                playerCarInvincible = false;
                invbool = false;
            }
        }
    }
    public void magnetTime()
    {
        if (magbool && GameController.gameController.gamestate == 1)
        {
            magTime = magTime + Time.deltaTime;
            UI_daojutime.ui_daojutime.tietime();
            if (magTime > 12)
            {
                UI_daojutime.ui_daojutime.tietime();
                magTime = 0;
                playerCarMagnet = false;
                magbool = false;
            }
        }
    }

}
