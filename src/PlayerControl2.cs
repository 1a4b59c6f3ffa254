/*
 * Drives the player's car on an endless road. Start reads saved choices from PlayerPrefs (car,
 * upgrade level, braking, control mode and acceleration mode) and turns them into per-car tuning
 * values, which FixedUpdate applies each physics step. The field rpm holds the shared speed state:
 * acceleration, coasting and braking change it, a torque curve maps it to forward movement, and
 * the HUD shows it as rpm*4+8 km/h. Steering comes either from the tilt sensor or from public
 * button handlers that set flags read in FixedUpdate. Trigger callbacks spawn road, count near
 * misses and handle hits on objects tagged AI, which either end the run or, in timed mode, freeze
 * the car for about three seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnitySampleAssets.Vehicles.Car;


public class PlayerControl2 : MonoBehaviour {

	void Start () 
	{


		emitter = GetComponent<AudioSource>();
		sunete = soundManager.suneteObj;
	 	
		// Upgrade level for the chosen car, stored under a key such as "Car3SpeedNO". Levels above
		// 2 are clamped to 2, so any non-negative level matches one of the cases 0 to 2 in the
		// tables below.
		CarNo = PlayerPrefs.GetInt("car");
		speed = PlayerPrefs.GetInt("Car"+ CarNo.ToString()+ "SpeedNO");
		if (speed > 2) {
			speed = 2;
		}
		maxSpeed = speed + Acceleratie * 1000;
		// Mode 0 is tilt steering: the steer buttons are hidden, the brake button moves to screen
		// position (150,100) and the gyro is turned on. Mode 1 steers with the left and right
		// buttons.
		Control = PlayerPrefs.GetInt("Control");
		switch (Control)
		{
		case 0:
			SteerLeft.gameObject.SetActive(false);
			SteerRight.gameObject.SetActive(false);
			BreakBtn.GetComponent<RectTransform>().position = new Vector3(150,100,0);
			Input.gyro.enabled = true;
			break;
		case 1:
			SteerLeft.gameObject.SetActive(true);
			SteerRight.gameObject.SetActive(true);
			Input.gyro.enabled = false;
			break;
		}

		// Mode 0 hides the accelerate button, and FixedUpdate then accelerates all the time. Mode
		// 1 shows the button, and the car gains speed only while it is held.
		AccelT = PlayerPrefs.GetInt("Accel");
		switch (AccelT)
		{
		case 0:
			AcceleratieBtn.gameObject.SetActive(false);
			break;
		case 1:
			AcceleratieBtn.gameObject.SetActive(true);
			break;
		}
		// Each car from 1 to 10 has three rows of tuning indexed by upgrade level: top rpm, rpm
		// gained per step, steering ramp step, steering speed and braking. After the lookup, speed
		// is overwritten with a fixed value, so it no longer holds the upgrade level. Car 10 does
		// not overwrite it and instead starts with acceleration on and braking off. A car number
		// outside 1 to 10 leaves these values at their defaults.
		switch (CarNo)
		{
		case 1:
			switch (speed)
			{
			case 0:
				maxSpeedMPS = 25;
				Acceleratie =  0.030f;
				steerAccelV = 0.040f;
				steerSpeed = 0.3f;
				breaking = 0.07f;
				break;
			case 1:
				maxSpeedMPS = 27;
				Acceleratie = 0.032f;
				steerAccelV = 0.050f;
				steerSpeed = 0.35f;
				breaking = 0.1f;
				break;
			case 2:
				maxSpeedMPS = 29;
				Acceleratie = 0.050f;
				steerAccelV = 0.050f;
				steerSpeed = 0.400f;
				breaking = 0.12f;
				break;
			}
			speed = 4;
			break;
		case 2:
			switch (speed)
			{
			case 0:
				maxSpeedMPS = 27;
				Acceleratie = 0.030f;
				steerAccelV = 0.040f;
				steerSpeed = 0.3f;
				breaking = 0.07f;
				break;
			case 1:
				maxSpeedMPS = 29;
				Acceleratie = 0.032f;
				steerAccelV = 0.050f;
				steerSpeed = 0.35f;
				breaking = 0.1f;
				break;
			case 2:
				maxSpeedMPS = 31;
				Acceleratie = 0.050f;
				steerAccelV = 0.050f;
				steerSpeed = 0.400f;
				breaking = 0.12f;
				break;
			}
			speed = 4;
			break;
		case 3:
			switch (speed)
			{
			case 0:
				maxSpeedMPS = 30;
				Acceleratie =  0.060f;
				steerAccelV = 0.040f;
				steerSpeed = 0.4f;
				breaking = 0.07f;
				break;
			case 1:
				maxSpeedMPS = 32;
				Acceleratie = 0.065f;
				steerAccelV = 0.045f;
				steerSpeed = 0.45f;
				breaking = 0.1f;
				break;
			case 2:
				maxSpeedMPS = 33;
				Acceleratie = 0.050f;
				steerAccelV = 0.050f;
				steerSpeed = 0.5f;
				breaking = 0.12f;
				break;
			}
			speed = 4;
			break;
		case 4:
			switch (speed)
			{
			case 0:
				maxSpeedMPS = 30;
				Acceleratie = 0.050f;
				steerAccelV = 0.040f;
				steerSpeed = 0.4f;
				breaking = 0.100f;
				break;
			case 1:
				maxSpeedMPS = 32;
				Acceleratie = 0.060f;
				steerAccelV = 0.043f;
				steerSpeed = 0.420f;
				breaking = 0.12f;
				break;
			case 2:
				maxSpeedMPS = 33;
				Acceleratie = 0.065f;
				steerAccelV = 0.040f;
				steerSpeed = 0.3f;
				breaking = 0.13f;
				break;
			}
			speed = 4;
			break;
		case 5:
			switch (speed)
			{
			case 0:
				maxSpeedMPS = 33;
				Acceleratie = 0.050f;
				steerAccelV = 0.070f;
				steerSpeed = 0.4f;
				breaking = 0.1f;
				break;
			case 1:
				maxSpeedMPS = 37;
				Acceleratie = 0.060f;
				steerAccelV = 0.090f;
				steerSpeed = 0.5f;
				breaking = 0.12f;
				break;
			case 2:
				maxSpeedMPS = 39;
				Acceleratie = 0.065f;
				steerAccelV = 0.110f;
				steerSpeed = 0.6f;
				breaking = 0.130f;
				break;
			}
			speed = 4;
			break;
		case 6:
			switch (speed)
			{
			case 0:
				maxSpeedMPS = 45;
				Acceleratie = 0.060f;
				steerAccelV = 0.030f;
				steerSpeed = 0.29f;
				breaking = 0.120f;
				break;
			case 1:
				maxSpeedMPS = 50;
				Acceleratie = 0.065f;
				steerAccelV = 0.035f;
				steerSpeed = 0.29f;
				breaking = 0.13f;
				break;
			case 2:
				maxSpeedMPS = 60;
				Acceleratie = 0.07f;
				steerAccelV = 0.040f;
				steerSpeed = 0.30f;
				breaking = 0.140f;
				break;
			}
			speed = 7;
			break;
		case 7:
			switch (speed)
			{
			case 0:
				maxSpeedMPS = 40;
				Acceleratie =  0.070f;
				steerAccelV = 0.040f;
				steerSpeed = 0.3f;
				breaking = 0.1f;
				break;
			case 1:
				maxSpeedMPS = 43;
				Acceleratie = 0.080f;
				steerAccelV = 0.050f;
				steerSpeed = 0.35f;
				breaking = 0.12f;
				break;
			case 2:
				maxSpeedMPS = 47;
				Acceleratie = 0.100f;
				steerAccelV = 0.055f;
				steerSpeed = 0.40f;
				breaking = 0.140f;
				break;
			}
			speed = 4;
			break;
		case 8:
			switch (speed)
			{
			case 0:
				maxSpeedMPS = 49;
				Acceleratie =  0.070f;
				steerAccelV = 0.070f;
				steerSpeed = 0.3f;
				breaking = 0.1f;
				break;
			case 1:
				maxSpeedMPS = 54;
				Acceleratie = 0.080f;
				steerAccelV = 0.080f;
				steerSpeed = 0.4f;
				breaking = 0.12f;
				break;
			case 2:
				maxSpeedMPS = 60;
				Acceleratie = 0.090f;
				steerAccelV = 0.090f;
				steerSpeed = 0.50f;
				breaking = 0.140f;
				break;
			}
			speed = 4;
			break;
		case 9:
			switch (speed)
			{
			case 0:
				maxSpeedMPS = 57;
				Acceleratie =  0.080f;
				steerAccelV = 0.060f;
				steerSpeed = 0.45f;
				breaking = 0.13f;
				break;
			case 1:
				maxSpeedMPS = 60;
				Acceleratie = 0.085f;
				steerAccelV = 0.070f;
				steerSpeed = 0.55f;
				breaking = 0.14f;
				break;
			case 2:
				maxSpeedMPS = 65;
				Acceleratie = 0.090f;
				steerAccelV = 0.100f;
				steerSpeed = 0.60f;
				breaking = 0.150f;
				break;
			}
			speed = 4;
			break;
		case 10:
			switch (speed)
			{
			case 0:
				maxSpeedMPS = 59;
				Acceleratie =  0.090f;
				steerAccelV = 0.065f;
				steerSpeed = 0.35f;
				breaking = 0.14f;
				break;
			case 1:
				maxSpeedMPS = 65;
				Acceleratie = 0.1f;
				steerAccelV = 0.070f;
				steerSpeed = 0.45f;
				breaking = 0.15f;
				break;
			case 2:
				maxSpeedMPS = 75;
				Acceleratie = 0.110f;
				steerAccelV = 0.075f;
				steerSpeed = 0.55f;
				breaking = 0.16f;
				break;
			}
			Accel = true;
			Break = false;
			break;
		}
		// Replaces the table's braking value with the saved braking upgrade divided by 60. A
		// stored 6 removes 0.1 rpm per physics step while braking, and a missing key gives 0.
		breaking = PlayerPrefs.GetInt("Car" + CarNo.ToString() + "Breaking")/60f;
		AudioListener.volume =1;
		 
		// Five equal steps up to the top rpm. With maxSpeedMPS at 30, the entries are 6, 12, 18,
		// 24 and 30.
		viteze = new float[5];
		float vit = maxSpeedMPS / 5 ;
		viteze[0] = vit;
		viteze[1] = vit*2;
		viteze[2] = vit*3;
		viteze[3] = vit*4;
		viteze[4] = vit*5;

		// punem masina sa mearga ca sa nu fim blocati
		rpm = 5;
	}

	void OnTriggerExit(Collider col)
	{
		
		if (col.tag == "Spawner") 
		{
			decor.SpawnTerrain();	
		}
		if (col.tag == "Parapet") 
		{
			MoveStanga = false;
			MoveDreapta = false;
		}
		if (col.tag == "Sensor") {
			// A near miss counts only when the displayed speed is at least 60 km/h, which means an
			// rpm of 13 or more.
			if (rpm * 4 + 8 >= 60) {
				nearMiss++;
				NearMiss = true;
			}
		}
		
	}

	void Update()
	{
		
		// Within this class, rpm drops below its floor of 5 only after a timed-mode crash sets it
		// to 0. The burnout effect therefore shows while the car restarts from a standstill with
		// acceleration on.
		if (rpm < 5 && Accel == true) {
			Burnout.SetActive(true);
		}
		else {
			Burnout.SetActive(false);
		}

	}

	void FixedUpdate () 
	{
		// After a timed-mode crash, the whole step is skipped, so the car neither moves nor steers
		// until the accumulated time passes 3 seconds. The timer then resets and driving resumes,
		// with rpm climbing from 0.
		if(TimeCrashed)
		{
			if(tempCrashedTimed <=3)
			{
				tempCrashedTimed +=Time.deltaTime;
				return;
			}
			else{
				TimeCrashed = false;
				tempCrashedTimed = 0;
			}
		}

		// With the floor of 5, the display reads 28 KMH, and an rpm of 23 reads exactly 100.
		SpeedText.text = (rpm*4 + 8).ToString("F0") + " KMH";
		if(rpm*4 + 8 >= 100)
		{	
			// Time spent at or above 100 km/h adds up here, and the speed arrow stays visible
			// meanwhile. The activeSelf checks avoid calling SetActive on every step.
			speedAbove100 += Time.deltaTime;
			if(!sageataVitesa.activeSelf)
				sageataVitesa.SetActive(true);
		}
		else{ 

			if(sageataVitesa.activeSelf)
				sageataVitesa.SetActive(false);
		}
		distance = transform.localPosition.z/1000;
		DistanceText.text = distance.ToString("F1");

		delta = Time.deltaTime;
		switch (Control)
		{
		case 1:
			// While a steer button is held, SteerAccel grows by steerAccelV each step until it
			// passes 0.3, so it can end slightly above 0.3. The sideways step is steerSpeed times
			// that value.
			if (MoveDreapta == true) {
				transform.Translate (Vector3.right * steerSpeed * SteerAccel);
				if (SteerAccel <= 0.3f) {
					SteerAccel += steerAccelV;
				}

				// Reaching the right edge at local x 5.5 plays the first sound clip, shakes the
				// camera, puts the car back at 5.4 and cancels both the steering press and
				// acceleration.
				if (transform.localPosition.x >= 5.5f) {

					 emitter.clip = sunete [0];
					emitter.Play();
					StartCoroutine(kamera.giggle());
					transform.localPosition = new Vector3 (5.4f, transform.localPosition.y, transform.localPosition.z);
					MoveDreapta = false;
					Accel = false;
				}
			}
			if (MoveStanga == true) {
				transform.Translate (-Vector3.right * steerSpeed * SteerAccel);

				if (SteerAccel <= 0.3f) {
					SteerAccel += steerAccelV;
				}

				// The left edge at -9 works the same way and snaps the car back to -8.7.
				if (transform.localPosition.x <= -9f) {
					
					//parapetBounce
					emitter.clip = sunete [0];
					emitter.Play();
					StartCoroutine(kamera.giggle());
					transform.localPosition = new Vector3 (-8.7f, transform.localPosition.y, transform.localPosition.z);
					MoveStanga = false;
					Accel = false;
				}
			}
			
			break;
		case 0:
			// The move uses SteerAccel from the previous step, before it is recomputed from tilt,
			// so steering lags one step. With steerAccelV at 0.05 and a tilt of 0.2, SteerAccel
			// becomes 30*0.05*0.2 = 0.3.
			transform.Translate (Vector3.right * steerSpeed * SteerAccel);
			SteerAccel = 30*steerAccelV * Input.acceleration.x;
			
			if (transform.localPosition.x >= 5.5f) {
				
				emitter.clip = sunete[0];
				// The bump clip restarts only when it is not already playing, so holding the car
				// against an edge does not restart it every step.
				if(!emitter.isPlaying)
					emitter.Play();
				StartCoroutine(kamera.giggle());
				transform.localPosition = new Vector3 (5.4f, transform.localPosition.y, transform.localPosition.z);
				MoveDreapta = false;
				Accel = false;
			}
			else if (transform.localPosition.x <= -9.0f) {
				
				emitter.clip = sunete[0];
				if(!emitter.isPlaying)
					emitter.Play();
				StartCoroutine(kamera.giggle());
				transform.localPosition = new Vector3 (-8.7f, transform.localPosition.y, transform.localPosition.z);
				MoveDreapta = false;
				Accel = false;
			}

			// A tilt beyond 0.1 either way turns and leans the car models toward that side and
			// cancels the opposite side. Inside the dead zone of plus or minus 0.1, all turning
			// and leaning stops.
			if (Mathf.Sign(Input.acceleration.x) == 1 ) {
				if (Input.acceleration.x > 0.1f) {
					rotateParent1.VireazaDreapta ();
					rotateParent1.VireazaStangaStop ();
					rotateParent2.VireazaDreapta ();
					rotateParent2.VireazaStangaStop ();
					lean1.LeanRight ();
					lean2.LeanLeftStop ();
					lean1.LeanRight ();
					lean2.LeanLeftStop ();
				}
			} else if (Mathf.Sign(Input.acceleration.x) == -1 ) {
				if (Input.acceleration.x < -0.1f) {
					rotateParent1.VireazaStanga ();
					rotateParent1.VireazaDreaptaStop ();
					rotateParent2.VireazaStanga ();
					rotateParent2.VireazaDreaptaStop ();
					lean1.LeanLeft ();
					lean2.LeanRightStop ();
					lean1.LeanLeft ();
					lean2.LeanRightStop ();
				}
			}
			if (Input.acceleration.x <= 0.1f & Input.acceleration.x >= -0.1f) {
				rotateParent1.VireazaDreaptaStop ();
				rotateParent2.VireazaDreaptaStop ();
				rotateParent1.VireazaStangaStop ();
				rotateParent2.VireazaStangaStop ();
				lean1.LeanLeftStop ();
				lean2.LeanLeftStop ();
				lean1.LeanRightStop ();
				lean2.LeanRightStop ();
			}
			break;
		}

 

		

		// Braking overrides acceleration: rpm drops by the braking value each step, down to 5, and
		// the light object turns red. The early return skips the acceleration code and the
		// steering reset below. At the floor, Evaluate is not recomputed, so the car keeps moving
		// with its last torque value.
		if (Break == true) 
		{
			Accel = false;
			rpm -= breaking ;
			if(rpm < 5)
			{
				rpm = 5;
			}

			else
				Evaluate = torque.Evaluate(rpm);

			transform.Translate(Vector3.forward * Evaluate/20 );
			faruri.GetComponent<Renderer>().material.color = Color.red;
			return;
		}
		else if(Break == false)
		{
			faruri.GetComponent<Renderer>().material.color = Color.white;
		}


		// In button mode, holding the button adds Acceleratie per step up to maxSpeedMPS, and
		// releasing it lets rpm decay by a tenth of that, down to 5. In automatic mode, the car
		// always accelerates. In every case, torque.Evaluate(rpm)/20 is the forward distance moved
		// this step.
		switch (AccelT)
		{
		case 1:
			if(Accel == true)
			{
				Break = false;
				rpm += Acceleratie;
				if (rpm > maxSpeedMPS) 
				{
					rpm = maxSpeedMPS;
				} 
				Evaluate = torque.Evaluate(rpm);
				transform.Translate(Vector3.forward * Evaluate/20 );
			}
			if(Accel == false)
			{
				Break = false;
				rpm -= Acceleratie/10;
				if(rpm < 5)
				{
					rpm = 5;
				}
				
				Evaluate = torque.Evaluate(rpm);
				transform.Translate(Vector3.forward * Evaluate/20 );
			}
			break;
		case 0:
			rpm += Acceleratie;
			if (rpm > maxSpeedMPS) 
			{
				rpm = maxSpeedMPS;
			} 
			Evaluate = torque.Evaluate(rpm);
			transform.Translate(Vector3.forward * Evaluate/20 );
			break;
		}



 
		// cand e fara apasat
		if (MoveStanga == false && MoveDreapta == false && Control == 1) 
		{
			// Resetting to zero makes the next button press ramp steering up from zero again.
			SteerAccel = 0;
		}

	}



	/// <summary>
	/// Attaches an explosion to the car, then moves the main camera forward in steps of 0.5 until
	/// its z passes 30. The loop has no yield, so the camera jumps within one frame, and the
	/// game-over screen appears one frame later.
	/// </summary>
	IEnumerator CameraMoveAlong()
	{
		GameObject exp;

		exp = Instantiate(explozie) as GameObject;
		exp.transform.parent = transform;
		exp.transform.localPosition = new Vector3(0,0.85f,1.12f);

		float k = Camera.main.transform.position.z;
		while (k <= 30) {

			k = k + 0.5f;
			Camera.main.transform.position = new Vector3 (Camera.main.transform.position.x,  Camera.main.transform.position.y , k);

		}

		yield return null;
		
		GameOverScreen.SetActive (true);
	}

	public void DestroyUI()
	{
		for(int a = 0; a <= DeactivateUI.Length-1; a++)
		{
			DeactivateUI[a].SetActive(false);
		}
	}

	void OnTriggerEnter(Collider col)
	{
		
		// Outside timed mode, hitting an AI object ends the run: the listed UI is hidden, the
		// first sound clip plays, the game-over screen opens and an explosion is attached to the
		// car.
		if(!TIMED && col.CompareTag("AI")  )
		{
			for(int a = 0; a <= DeactivateUI.Length-1; a++)
			{
				DeactivateUI[a].SetActive(false);
			}
			
			AudioSource audio1= GetComponent<AudioSource> ();
			audio1.clip = soundManager.suneteObj [0];
			audio1.Play ();

			GameOverScreen.SetActive (true);
			//explodeaz
			GameObject exp;
			exp = Instantiate(explozie) as GameObject;
			exp.transform.parent = transform;
			exp.transform.localPosition = new Vector3(0,0.85f,1.12f);
		}
		
		// In timed mode, a hit only costs time: an explosion is attached, speed drops to 0, and
		// TimeCrashed makes FixedUpdate stall for about three seconds.
		if(TIMED && col.CompareTag("AI"))
		{
			GameObject exp;
			exp = Instantiate(explozie) as GameObject;
			exp.transform.parent = transform;
			exp.transform.localPosition = new Vector3(0,0.85f,1.12f);

			rpm = 0;
			Evaluate = 0;
			TimeCrashed = true;
		}

	}

	/// <summary>
	/// These handlers only set the flags that FixedUpdate reads. Acceleration and Brake each clear
	/// the other's flag.
	/// </summary>
	public void DreaptaStop()
	{
		MoveDreapta = false;
	}

	public void Dreapta()
	{
		MoveDreapta = true;
	}

	public void Acceleration()
	{
		 
			Accel = true;
			Break = false;
		
	}

	public void AccelStop()
	{
		
			Accel = false;
		
	}

	public void Brake()
	{
		Break = true;
		Accel = false;
	}

	public void BrakeStop()
	{
		Break = false;
	}

	public void StangaStop()
	{
		MoveStanga = false;
	}
	
	public void Stanga()
	{
		MoveStanga = true;
	}


	 

	 

	 

	/// <summary>
	/// Reads the saved sound level. A level of 0 mutes both car audio sources, and any other level
	/// sets them to half of it, so 0.8 gives 0.4.
	/// </summary>
	public void ChangeVolume()
	{
		float vol = PlayerPrefs.GetFloat ("Sound");

		if (vol == 0) {
			audioCarScript.highAccel.volume = 0;
			 
			audioCarScript.TurboSource.volume = 0;
			return;
		}
		audioCarScript.highAccel.volume = vol / 2;
		 
		audioCarScript.TurboSource.volume = vol / 2;
	}

	public GameObject explozie;

	public CarAudio audioCarScript;

	public float speedAbove100;
	public float distance;
	public float nearMiss;
	private bool TimeCrashed = false; //TIMED
	public Lean lean1;
	public Lean lean2;
	public RotateParent rotateParent1;
	public RotateParent rotateParent2;
	public GameObject sageataVitesa;
	private float tempCrashedTimed = 0f;
	/// <summary>
	/// Speed state shared by all the driving code. Start sets it to 5; it stays at 5 or above
	/// except after a timed crash, and acceleration caps it at maxSpeedMPS.
	/// </summary>
	public float rpm = 1;
	public GameObject Burnout;

	public float steerSpeed = 0.1f;
	public CameraGiggle kamera;
	public Text SpeedText;
	public Text DistanceText;
	public float delta;
	private float maxSpeed;
	public Vector3 velocityRigid;
	public float Evaluate;
	public int speed;
	public Button SteerRight;
	public Button SteerLeft;
	public Button AcceleratieBtn;
	public Button BreakBtn;
	public AnimationCurve torque;

	bool MoveDreapta;
	bool MoveStanga;
	bool Accel;
	bool Break;
	/// <summary>
	/// Sideways speed factor, ramped up while a button is held or set from tilt each step.
	/// </summary>
	private float SteerAccel = 0.2f;
	public GameObject[] DeactivateUI;
	public GameObject GameOverScreen;
	public DecorScript decor;

	float Acceleratie;
	float steerAccelV;
	public bool NearMiss = false;

	//sunete
	public SoundManager soundManager;
	AudioClip[] sunete;
	AudioSource emitter ;
	public bool TIMED;
	public GameObject faruri;
	int CarNo;
	float breaking;
	float maxSpeedMPS;
	public float[] viteze;
	int Control;
	int AccelT;
}
