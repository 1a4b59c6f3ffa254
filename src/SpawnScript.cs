using UnityEngine;

public class SpawnScript : MonoBehaviour
{
    public GameObject obstacle;  // Obstacle to be spauned
	public GameObject powerup;  // Powerup to be spawned

	float timeElapsed = 0f; // Time counter
	public float spawnCycle = 0.01f; // Cycle to know at what point should spawning occur
	bool spawnPowerup = true;
    
    // Update is called once per frame
    void Update()
    {
        timeElapsed += Time.deltaTime; // The counter increments until it hits spawnCycle

        // Only one object spawns per frame. Subtracting keeps the rest: a 0.05 s frame with a 0.01
        // s cycle carries 0.04 s over.
        if (timeElapsed > spawnCycle)  // If it reaches spawnCycle, the gameobject gets created
        {
			if (spawnPowerup == true) 
			{
				GameObject temp = Instantiate (powerup);  
				Vector3 tempVec = temp.transform.position;
				// The int overload excludes the max, so x is a whole number from -3 to 3.
				temp.transform.position = new Vector3 (Random.Range (-3, 4), tempVec.y, tempVec.z);

			} 
			else 
			{
				GameObject temp = Instantiate (obstacle);  
				Vector3 tempVec = temp.transform.position;
				temp.transform.position = new Vector3 (Random.Range (-3, 4), tempVec.y, tempVec.z);
			}
            timeElapsed -= spawnCycle;   // Before being ready fo a new spawn, the counter is afleft
			// Powerups and obstacles alternate, starting with a powerup.
			spawnPowerup = !spawnPowerup;
        }
    }
}
