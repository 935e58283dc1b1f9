using UnityEngine;

public class PropProperty : MonoBehaviour
{
    public static PropProperty propProperty;
    public int propId;
    
	// Use this for initialization
	void Start () 
    {
        propProperty = this;
	}
	
	// Update is called once per frame
	void Update () 
    {

	}
}
