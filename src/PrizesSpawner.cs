/*
 * Drops a randomly chosen prize or prop coin prefab at the PosPrizesSpawner point, shifted up to
 * one unit along x. It parents the clone under SelfCoins and sets it spinning. Start must have
 * found both scene objects before either spawn method runs.
 */
using UnityEngine;

public class PrizesSpawner : MonoBehaviour {
	public Transform[] prizes;
	public Transform[] propCoins;
	
	private Transform spawner_tran;
	private Transform self_coins_tran;
	private Transform clone; 

	// Use this for initialization
	void Start () {
		spawner_tran = GameObject.Find("PosPrizesSpawner").transform;
		self_coins_tran = GameObject.Find("SelfCoins").transform;
	}
	
	public void SpawnPrizes(){
		float spawnerNewPosX = spawner_tran.position.x + Random.Range(-1f,1f);
		float spawnerNewPosY = spawner_tran.position.y;
		float spawnerNewPosZ = spawner_tran.position.z;
		// Integer Random.Range excludes the upper bound, so any index of prizes can be chosen.
		int randomCoin = Random.Range (0, prizes.Length);
		
		clone = Instantiate(prizes[randomCoin], new Vector3(spawnerNewPosX,spawnerNewPosY,spawnerNewPosZ), Quaternion.identity) as Transform;
		// Keeps the prefab's name instead of Unity's name with (Clone) appended.
		clone.name = prizes[randomCoin].name;
		clone.transform.parent = self_coins_tran;
		clone.rigidbody.angularVelocity = new Vector3(Random.Range(-1,1),Random.Range(-1,-1),Random.Range(-2,-3));
	}
	
	public void SpawnChangeCoin(){
		float spawnerNewPosX = spawner_tran.position.x + Random.Range(-1f,1f);
		float spawnerNewPosY = spawner_tran.position.y;
		float spawnerNewPosZ = spawner_tran.position.z;
		float randomNum = Random.Range(0f,1f);
		
		int x;
		// Splits the draw about 40/40/20 across the first three propCoins; a draw of 0.55 picks
		// index 1.
		if (randomNum <= 0.4f) {
			x = 0;
		} else if(randomNum <= 0.8f){
			x = 1;
		} else{
			x = 2;
		}
		
		clone = Instantiate(propCoins[x], new Vector3(spawnerNewPosX,spawnerNewPosY,spawnerNewPosZ), Quaternion.identity) as Transform;
		clone.name = propCoins[x].name;
		clone.transform.parent = self_coins_tran;
		clone.rigidbody.angularVelocity = new Vector3(Random.Range(-1,1),Random.Range(-1,-1),Random.Range(-2,-3));
	}
	
}
