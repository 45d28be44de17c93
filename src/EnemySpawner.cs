using UnityEngine;
using UnityEngine.Networking;

public class EnemySpawner : NetworkBehaviour {

	public GameObject enemyPrefab;
	public int numberOfEnemies;
	
	/// <summary>
	/// Runs only on the server. Each enemy gets a random spot in a 16 by 16 square around the
	/// origin and a random yaw, then is spawned to all clients.
	/// </summary>
	public override void OnStartServer()
	{
		for(int i = 0;i<numberOfEnemies;i++)
		{
			//Generate Random position
			var spawnPosition = new Vector3(
				Random.Range(-8f, 8f),
				0.0f,
				Random.Range(-8f, 8f));

			//Generate Random RotationAxis
			var spawnRotation = Quaternion.Euler(
				0.0f,
				Random.Range(0f,180f),
				0.0f);
			//Instantiate enemy with the position and rotation we created
			var enemy = Instantiate(enemyPrefab,spawnPosition,spawnRotation);

			//Spawn enemy on the network
			NetworkServer.Spawn(enemy);
		}
	}
}
