/*
 * Adds coins passed in as a string to the saved gold; a negative number lowers it, and text that
 * int.Parse rejects is caught and leaves gold unchanged.
 */
using UnityEngine;

public class UnityReceiveAndroidMsg : MonoBehaviour {

    public static UnityReceiveAndroidMsg self;
    // Use this for initialization
    void Awake()
    {
        self = this;
    }

    public void addCoin(string coins)
    {
        try
        {
            int g = PlayerPrefs.GetInt("gold");
            PlayerPrefs.SetInt("gold", g+int.Parse(coins));
        }
        catch (System.Exception)
        {
            
        }
    }
	
}
