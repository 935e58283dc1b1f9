/*
 * Seeds first-run save data in PlayerPrefs. Awake reads the Scoring1 string. When it is empty,
 * which is what GetString returns for a missing key, Awake writes the full set of default keys.
 * That set includes Scoring1 as "0", so the reset runs only until that key holds a value.
 */
using UnityEngine;

public class DataAccessArrangement : MonoBehaviour {

	string scoring1 = string.Empty;

	void Awake()
		{
		scoring1 = PlayerPrefs.GetString ("Scoring1");
		if(scoring1 == string.Empty)
		{
		initialDataAccessArrangement ();
			}
		}
	
	//PlayerPrefs.SetInt(string , int)--设置一个整型的键 - 值对
	//PlayerPrefs.GetInt(string) –返回指定键名的整型数据值
	//PlayerPrefs.SetFloat(string , float) –设置一个浮点类型的键 - 值对
	//PlayerPrefs.GetFloat(string) –返回指定键名的浮点类型键值
	//PlayerPrefs.SetString(string , string)--设置一个字符类型的"键 - 值"对
	//PlayerPrefs.GetString(string) –返回一个指定键名"键 - 值"对的值。
	//PlayerPrefs.HasKey(string) –判断用户的设备里是否含有这个指定的键名存储数据
	//PlayerPrefs.DeleteKey(string) –删除一个键名为string的"键-值"对
	//PlayerPrefs.DeleteAll() –该方法为删除所有的相关注册表或设备信息的"键-值对"。使用这个代码应该慎重

	public void initialDataAccessArrangement()
	{
		PlayerPrefs.SetInt ("carID", 0);
		PlayerPrefs.SetInt ("playerHP", 1);
		PlayerPrefs.SetString ("cheHP",string.Empty);

		PlayerPrefs.SetString ("temporaryScoring", "0");
		// Writing a non-empty value here is what stops Awake from resetting the data on later
		// launches.
		PlayerPrefs.SetString ("Scoring1", "0" );
		PlayerPrefs.SetString ("Scoring2", "0" );
		PlayerPrefs.SetString ("Scoring3", "0" );
		
		PlayerPrefs.SetInt ("temporaryDistance", 0);
		PlayerPrefs.SetInt ("distance1", 0);
		PlayerPrefs.SetInt ("distance2", 0);
		PlayerPrefs.SetInt ("distance3",0);

		PlayerPrefs.SetInt ("temporarySinglegold", 0);
		PlayerPrefs.SetInt ("singlegold1", 0);
		PlayerPrefs.SetInt ("singlegold2", 0);
		PlayerPrefs.SetInt ("singlegold3", 0);

		// Only the first car starts unlocked with 1, and the other two start at 0.
		PlayerPrefs.SetInt ("lockcar1", 1);
		PlayerPrefs.SetInt ("lockcar2",0);
		PlayerPrefs.SetInt ("lockcar3",0);

		PlayerPrefs.SetInt ("moshi", 0);
		PlayerPrefs.SetInt ("gold", 0);

		PlayerPrefs.SetInt("chong",1);
		PlayerPrefs.SetInt("dun",1);
		PlayerPrefs.SetInt("tie",1);
		PlayerPrefs.SetInt("jingyin",1);

		
		}
}
