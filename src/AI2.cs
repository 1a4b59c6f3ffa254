using UnityEngine;

/// <summary>
/// Traffic spawner: after a random wait between spawnIntervalMin and spawnIntervalMax it places a
/// random car of its own at its position and hands itself to the car as AIParent.
/// </summary>
public class AI2 : MonoBehaviour {

	public GameObject[] masini;
	public float spawnIntervalMin = 5f;
	public float spawnIntervalMax = 8f;
	float timer;

	void Start () 
	{
		timer = Random.Range (spawnIntervalMin, spawnIntervalMax);
	}

	void Update () 
	{
		timer -= Time.deltaTime;
		if (timer <= 0) 
		{
			GameObject masina = Instantiate (masini [Random.Range (0, masini.Length)], transform.position, transform.rotation) as GameObject;
			masina.GetComponent<CarAIScript> ().AIParent = this;
			timer = Random.Range (spawnIntervalMin, spawnIntervalMax);
		}
	}
}
