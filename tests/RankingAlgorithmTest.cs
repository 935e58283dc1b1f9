using UnityEngine;
using Xunit;

// The top-three tables of score, distance and coins per run, each stored as 300, 200, 100.
public class RankingAlgorithmTest
{
	[Theory]
	[InlineData(400, 400, 300, 200)] // higher than all: first place, the rest move down
	[InlineData(250, 300, 250, 200)] // between: takes second place
	[InlineData(100, 300, 200, 100)] // a tie with a stored value does not enter
	[InlineData(50, 300, 200, 100)]  // lower than all: table unchanged
	public void RunEntersTheTopThreeOnlyWhenItBeatsAPlace(int run, int first, int second, int third)
	{
		Engine.Reset();
		PlayerPrefs.UseFile(null);
		string[] tables = { "distance", "singlegold" };
		for (int i = 1; i <= 3; i++)
		{
			PlayerPrefs.SetString("Scoring" + i, (400 - 100 * i).ToString());
			foreach (string table in tables) PlayerPrefs.SetInt(table + i, 400 - 100 * i);
		}
		PlayerPrefs.SetString("temporaryScoring", run.ToString());
		PlayerPrefs.SetInt("temporaryDistance", run);
		PlayerPrefs.SetInt("temporarySinglegold", run);

		RankingAlgorithm ranking = new GameObject("ranking").AddComponent<RankingAlgorithm>();
		ranking.scoreSave();
		ranking.distanceSave();
		ranking.singlegoldSave();

		int[] want = { first, second, third };
		for (int i = 1; i <= 3; i++)
		{
			Assert.Equal(want[i - 1].ToString(), PlayerPrefs.GetString("Scoring" + i));
			foreach (string table in tables) Assert.Equal(want[i - 1], PlayerPrefs.GetInt(table + i));
		}
	}
}
