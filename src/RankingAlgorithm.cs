/*
 * Merges the run just finished into saved top-three tables and adds the run's gold and item counts
 * to the save. Each table method loads the three saved values and the run's temporary value into a
 * list. It inserts the new value before the first saved entry it beats and writes back the first
 * three entries. allDataSave runs all of them in one call.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankingAlgorithm : MonoBehaviour 
{
    public static RankingAlgorithm rankingAlgorithm;
    /// <summary>
    /// Scratch list rebuilt on each scoreSave call; it can hold four values before the write-back.
    /// </summary>
    public List<int> comparisonSave = new List<int>();
    public List<int> comparisonDistanceSave = new List<int>();
    public List<int> comparisonSinglegoldSave = new List<int>();
    
	// Use this for initialization
	void Start ()
    {
        rankingAlgorithm = this;
	}
	
	// Update is called once per frame
	void Update () 
    {

	}

    public void scoreSave()
    {
        if (comparisonSave.Count!=0)
        {
            comparisonSave.Clear();
        }
        // Scores are stored as text, so each key must hold an integer string or int.Parse throws.
        int jisuanyi=int.Parse (PlayerPrefs.GetString("Scoring1"));
        int jisuanliang=int.Parse(PlayerPrefs.GetString("Scoring2"));
        int jisuansan=int.Parse(PlayerPrefs.GetString("Scoring3"));
        int jisuanshu=int.Parse(PlayerPrefs.GetString("temporaryScoring"));
        comparisonSave.Add(jisuanyi);
        comparisonSave.Add(jisuanliang);
        comparisonSave.Add(jisuansan);

        // The chain assumes the saved entries are in descending order. With 50, 30, 10 saved and a
        // new 40, the list becomes 50, 40, 30, 10. A new 30 beats only 10, so it lands after the
        // equal entry. A new value not above the third leaves the table unchanged.
        if(comparisonSave[0]<jisuanshu)
        {
            comparisonSave.Insert(0, jisuanshu);
        }
        else if (comparisonSave[1] < jisuanshu)
        {
            comparisonSave.Insert(1, jisuanshu);
        }
        else if (comparisonSave[2] < jisuanshu)
        {
            comparisonSave.Insert(2, jisuanshu);
        }

        // Only indices 0 to 2 are written, so after an insert the old third entry is dropped.
        PlayerPrefs.SetString("Scoring1", string.Empty + comparisonSave[0]);
        PlayerPrefs.SetString("Scoring2", string.Empty + comparisonSave[1]);
        PlayerPrefs.SetString("Scoring3", string.Empty + comparisonSave[2]);
        Debug.Log( PlayerPrefs.GetString("Scoring1")+":"+ PlayerPrefs.GetString("Scoring2") +":"+ PlayerPrefs.GetString("Scoring3")+":");
    }

    public void distanceSave()
    {
        if (comparisonDistanceSave.Count != 0)
        {
            comparisonDistanceSave.Clear();
        }
        // Distances use integer keys, and PlayerPrefs.GetInt gives 0 for a missing key, so an
        // empty table accepts any positive run.
        int jisuanyi = PlayerPrefs.GetInt("distance1");
        int jisuanliang = PlayerPrefs.GetInt("distance2");
        int jisuansan = PlayerPrefs.GetInt("distance3");
        int jisuanshu = PlayerPrefs.GetInt("temporaryDistance");
        comparisonDistanceSave.Add(jisuanyi);
        comparisonDistanceSave.Add(jisuanliang);
        comparisonDistanceSave.Add(jisuansan);

        if (comparisonDistanceSave[0] < jisuanshu)
        {
            comparisonDistanceSave.Insert(0, jisuanshu);
        }
        else if (comparisonDistanceSave[1] < jisuanshu)
        {
            comparisonDistanceSave.Insert(1, jisuanshu);
        }
        else if (comparisonDistanceSave[2] < jisuanshu)
        {
            comparisonDistanceSave.Insert(2, jisuanshu);
        }

        PlayerPrefs.SetInt("distance1", comparisonDistanceSave[0]);
        PlayerPrefs.SetInt("distance2", comparisonDistanceSave[1]);
        PlayerPrefs.SetInt("distance3", comparisonDistanceSave[2]);
    }
    
    public void singlegoldSave()
    {
        if (comparisonSinglegoldSave.Count != 0)
        {
            comparisonSinglegoldSave.Clear();
        }
        // Same ranking as distanceSave, applied to the gold collected in one run.
        int jisuanyi = PlayerPrefs.GetInt("singlegold1");
        int jisuanliang = PlayerPrefs.GetInt("singlegold2");
        int jisuansan = PlayerPrefs.GetInt("singlegold3");
        int jisuanshu = PlayerPrefs.GetInt("temporarySinglegold");
        comparisonSinglegoldSave.Add(jisuanyi);
        comparisonSinglegoldSave.Add(jisuanliang);
        comparisonSinglegoldSave.Add(jisuansan);

        if (comparisonSinglegoldSave[0] < jisuanshu)
        {
            comparisonSinglegoldSave.Insert(0, jisuanshu);
        }
        else if (comparisonSinglegoldSave[1] < jisuanshu)
        {
            comparisonSinglegoldSave.Insert(1, jisuanshu);
        }
        else if (comparisonSinglegoldSave[2] < jisuanshu)
        {
            comparisonSinglegoldSave.Insert(2, jisuanshu);
        }

        PlayerPrefs.SetInt("singlegold1", comparisonSinglegoldSave[0]);
        PlayerPrefs.SetInt("singlegold2", comparisonSinglegoldSave[1]);
        PlayerPrefs.SetInt("singlegold3", comparisonSinglegoldSave[2]);
    }
    public void propSave()
    {
        // Stores the current item counts, replacing whatever was saved.
        PlayerPrefs.SetInt("chong",UI_testScenemanager.ui_testScenemanager.chongint);
        PlayerPrefs.SetInt("dun", UI_testScenemanager.ui_testScenemanager.dunint);
        PlayerPrefs.SetInt("tie", UI_testScenemanager.ui_testScenemanager.tieint);
    }
    public void goldSave()
    {
        // Adds this run's gold to the saved total rather than replacing it, so calling goldSave
        // twice for one run counts that gold twice.
        int jisuanshu = PlayerPrefs.GetInt("gold")+ UI_showzhuangtai.ui_showzhuangtai.igamegold;
        
        PlayerPrefs.SetInt("gold", jisuanshu);
    }
    public void allDataSave()
    {
        scoreSave();
        distanceSave();
        singlegoldSave();
        propSave();
        goldSave();
    }
}
