/*
 * Drives one AI car along the road. Each physics step it holds a forward speed on z and slides its
 * x toward the spawn point picked as its lane. Reset runs at start and whenever the car touches a
 * "Restarter" trigger. It picks a random speed, swap interval, lane and body from the car array,
 * then teleports the car to that lane. The active body's LeftSensor and RightSensor report whether
 * the neighbouring lanes are taken. A countdown then calls SwapLane, which moves the lane index by
 * one and lights that side's indicator; a 3-second timer turns the indicators off.
 */
using UnityEngine;

public class AI_Car_Script : MonoBehaviour
{
	public GameObject[] spawnPoint;
	public float minSpeed;
	public float maxSpeed;
	public float speed;
	public GameObject[] car;
	int laneIndex;
	int swapDirection;
	int spawnPointNumber;
	int carNumber;
	public float steerSpeed;
	public float minSwapTime;
	public float maxSwapTime;
	public float timeToSwap;
	float tempSwap;
	public bool cantSwapLeft;
	public bool cantSwapRight;
	public bool slowDown;
	public float normalSpeed;
	Rigidbody rigid;
	GameObject AIParent;
	DecorScript deco1;
	float timpSemnalizare;


	// Use this for initialization
	void Start ()
	{
		tempSwap = timeToSwap;
		// Reset runs before the Rigidbody is fetched, which works because it touches only fields
		// and the transform. On the first call it hides car[0], since carNumber starts at zero.
		Reset ();
		rigid = GetComponent<Rigidbody> ();
		deco1 = GetComponentInParent<DecorScript> ();
		deco1.AddCar (GetComponent<AudioSource> ());
	}
	
	// Update is called once per frame
	void FixedUpdate () 
	{
		timpSemnalizare += Time.deltaTime;
		// Sensors are read from whichever body Reset activated, so changing bodies also changes
		// which sensors are used.
		cantSwapLeft = !car [carNumber].GetComponentInChildren<LeftSensor> ().liber;
		cantSwapRight = !car [carNumber].GetComponentInChildren<RightSensor> ().liber;

		if (timpSemnalizare >= 3) 
		{
			car [carNumber].GetComponentInChildren<LeftSensor> ().Semnalizare (false);
			car [carNumber].GetComponentInChildren<RightSensor> ().Semnalizare (false);
			timpSemnalizare = 0;
		}

		rigid.velocity = new Vector3 (rigid.velocity.x, rigid.velocity.y, speed);
		// Only x is steered. steerSpeed is a distance per physics step, not per second.
		rigid.position = Vector3.MoveTowards (transform.position, new Vector3 (spawnPoint [spawnPointNumber].transform.position.x, transform.position.y, transform.position.z), steerSpeed);


		// While either side is blocked, the countdown stops and SwapLane is tried every step. That
		// can move the car toward the free side.
		if (tempSwap > 0 && cantSwapLeft == false && cantSwapRight == false)
		{
			tempSwap -= Time.deltaTime;

		} 
		else 
		{
			SwapLane ();
		}

	}

	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Restarter")
		{
			Reset ();
		}
	}

	void Reset ()
	{
		speed = Random.Range (minSpeed, maxSpeed);
		normalSpeed = speed;
		timeToSwap = Random.Range (minSwapTime, maxSwapTime);
		spawnPointNumber = Random.Range(0, spawnPoint.Length);
		laneIndex = spawnPointNumber;
		car [carNumber].SetActive (false);
		carNumber = Random.Range (0, car.Length);
		car [carNumber].SetActive (true);
		cantSwapLeft = false;
		cantSwapRight = false;
		transform.position=spawnPoint[spawnPointNumber].transform.position;
	}

	void SwapLane ()
	{
		swapDirection = Random.Range (0, 2);

		// Direction 0 lowers the index (left) and 1 raises it (right). At an edge lane the move
		// flips to the inner side: with three points, index 0 and direction 0 tries index 1.
		if (swapDirection == 0)
		{
			if (spawnPointNumber != 0)
			{
				if (cantSwapLeft == false)
				{
				car [carNumber].GetComponentInChildren<LeftSensor> ().Semnalizare (true);
				spawnPointNumber--;
				}
			} 
			else 
			{
				if (cantSwapRight == false)
				{
				car [carNumber].GetComponentInChildren<RightSensor> ().Semnalizare (true);
				spawnPointNumber++;
				}
			}
		}
		else
		{
			if (spawnPointNumber != spawnPoint.Length-1)
			{
				if (cantSwapRight == false)
				{
				car [carNumber].GetComponentInChildren<RightSensor> ().Semnalizare (true);
				spawnPointNumber++;
				}
			}
			else
			{
				if (cantSwapLeft == false)
				{
				car [carNumber].GetComponentInChildren<LeftSensor> ().Semnalizare (true);
				spawnPointNumber--;
				}
			}
		}

		// The countdown restarts even when no move was made.
		tempSwap = timeToSwap;

	}
}
