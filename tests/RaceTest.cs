using UnityEngine;

// A race started from the host: the menu, then testScene through its countdown.
public abstract class RaceTest : GameTest
{
	protected PlayerController Car { get { return PlayerController.instance; } }

	protected void StartRace(bool pastCountdown = true)
	{
		Start();
		Do("load testScene", pastCountdown ? "run 4.2" : "run 0.1");
	}

	// Car 2, with two lives, bought with gold from the Android side; then into the race past the countdown.
	protected void RaceWithSecondCar()
	{
		Start();
		UnityReceiveAndroidMsg.self.addCoin("5000");
		Do("click playGame", "run 0.1", "click chooseCarsRight", "click buycar", "click shopGame", "run 4.3");
	}

	// An enemy car standing still at the given point of the race: a copy of the scene's enemy prefab,
	// tagged and on a lane as EnemyManager's cars are, but not driving.
	protected GameObject StandingEnemy(Vector3 position)
	{
		GameObject enemy = (GameObject)Object.Instantiate(EnemyManager.enemtManager.carCopyPrototype[0], position, Quaternion.identity);
		enemy.tag = "enemy";
		enemy.GetComponent<EnemySplineController>().EnemySplineRoot = Car.naviSpline.transform.parent.FindChild("enemypoints0").gameObject;
		return enemy;
	}

	// A copy of a pick-up prefab put at the car.
	protected GameObject PickupAtCar(GameObject prefab)
	{
		return (GameObject)Object.Instantiate(prefab, Car.tr.position, Quaternion.identity);
	}
}
