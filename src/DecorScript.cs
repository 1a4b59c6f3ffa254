/*
 * Builds scrolling scenery for the level named by the "Level" PlayerPrefs key and tracks the
 * AudioSources of AI cars. Start reads the level, calls SpawnTerrain twice, then sets the light
 * and weather objects for that level. Each Spawn coroutine places one random prefab from the
 * level's array at z = DecorCounter, parents it here, names it after that z and advances the
 * counter by 200. Other scripts keep AICars current through AddCar and RemoveCar, which the volume
 * methods then iterate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DecorScript : MonoBehaviour
{
   public List<AudioSource> AICars;

   public GameObject[] childHills;
   public GameObject[] childDesert;
   public GameObject[] childCity;
   public GameObject[] childRain;
   public GameObject[] childSnow;
   public GameObject ploaie1;
   public GameObject zapada;
   public GameObject Destroyer;
   public GameObject FrontSpawner;
   public Light lumina;
   string Level;

   /// <summary>
   /// Z of the next terrain piece: the first goes at -100, the second at 100, leaving 300 for the
   /// next call.
   /// </summary>
   float DecorCounter = -100f;
   void Start()
   {
		
      // Level must be set before SpawnTerrain, whose switch reads it; a name matching no case
      // spawns nothing and leaves the light unchanged.
      Level = PlayerPrefs.GetString("Level");
      SpawnTerrain();
      SpawnTerrain();
		if(Level == "Rain")
		{
			lumina.intensity = 1;
			lumina.color = new Color(0.3f,0.3f,0.3f,1);
			ploaie1.SetActive(true);
		}
		if(Level == "Snow")
		{
		  lumina.intensity = 1;
		  ploaie1.SetActive(false);
      	  zapada.SetActive(true);
		}
		if(Level == "Desert")
		{
		  lumina.intensity = 1;
		}
		if(Level == "Hills")
		{
		  lumina.intensity = 1.2f;
		}
		if(Level == "City")
		{
		  lumina.intensity = 0.25f;
		}
   }

    public void muteSFX()
    {
        // Sets mute only, so the volume stays as it was for a later SetSFX.
        for (int i = 0; i <= AICars.Count - 1; i++)
        {
            AICars[i].mute = true;
        }
    }

    public void SetSFX()
    {
        float sound = PlayerPrefs.GetFloat("Sound");

        for (int i = 0; i <= AICars.Count - 1; i++)
        {
            AICars[i].mute = false;
            // Scales the stored sound setting, e.g. 1 gives 0.3 and 0.5 gives 0.15.
            AICars[i].volume = sound * 0.3f;
        }
    }

    public void AddCar(AudioSource aud)
    {
        AICars.Add(aud);
    }

    public void RemoveCar(AudioSource aud)
    {
        AICars.Remove(aud);
    }

    public void ChangeVolumeAI()
    {
        // Applies "Sound" unscaled, so it can differ from SetSFX.
        float sound = PlayerPrefs.GetFloat("Sound");
        foreach (AudioSource aud in AICars)
        {
            aud.volume = sound;
        }
    }

    /// <summary>
    /// Public, so each call adds one more piece 200 units further along z.
    /// </summary>
    public void SpawnTerrain()
   {
      switch(Level)
		{
		 case "Hills":
			 StartCoroutine(SpawnHills());
	     break;
	     case "Desert":
			 StartCoroutine(SpawnDesert());
			 break;
		  case "Snow":
			 StartCoroutine(SpawnSnow());
			 break;
		  case "Rain":
			 StartCoroutine(SpawnRain());
			 break;
		  case "City":
			 StartCoroutine(SpawnCity());
			 break;
		}
  }

     public IEnumerator SpawnHills()
   {
      // The int overload excludes the maximum, so any index is valid; an empty array gives 0 and
      // indexing throws.
      int temp = Random.Range(0,childHills.Length);
      // DecorCounter is read only after this yield, so the counter advances when the coroutine
      // resumes, not when it starts.
      yield return new WaitForSeconds(0f);
      GameObject tempObj = Instantiate(childHills[temp]);
      tempObj.transform.position = new Vector3(0,-10.9f,DecorCounter);
      tempObj.transform.parent = gameObject.transform;
      tempObj.name = DecorCounter.ToString();
      // Names stay unique because the counter only grows.
      DecorCounter = DecorCounter + 200;
   }

   public IEnumerator SpawnRain()
   {
      int temp = Random.Range(0,childRain.Length);
      yield return new WaitForSeconds(0f);
      GameObject tempObj = Instantiate(childRain[temp]);
      tempObj.transform.position = new Vector3(0,-10.9f,DecorCounter);
      tempObj.transform.parent = gameObject.transform;
      tempObj.name = DecorCounter.ToString();
      DecorCounter = DecorCounter + 200;
   }

    public IEnumerator SpawnDesert()
   {
      int temp = Random.Range(0,childDesert.Length);
      yield return new WaitForSeconds(0f);
      GameObject tempObj = Instantiate(childDesert[temp]);
      tempObj.transform.position = new Vector3(0,-10.9f,DecorCounter);
      tempObj.transform.parent = gameObject.transform;
      tempObj.name = DecorCounter.ToString();
      DecorCounter = DecorCounter + 200;
   }


   public IEnumerator SpawnSnow()
   {
      int temp = Random.Range(0,childSnow.Length);
      yield return new WaitForSeconds(0f);
      GameObject tempObj = Instantiate(childSnow[temp]);
      tempObj.transform.position = new Vector3(0,-10.9f,DecorCounter);
      tempObj.transform.parent = gameObject.transform;
      tempObj.name = DecorCounter.ToString();
      DecorCounter = DecorCounter + 200;
   }

   public IEnumerator SpawnCity()
   {
      int temp = Random.Range(0,childCity.Length);
      yield return new WaitForSeconds(0f);
      GameObject tempObj = Instantiate(childCity[temp]);
      tempObj.transform.position = new Vector3(0,-10.9f,DecorCounter);
      tempObj.transform.parent = gameObject.transform;
      tempObj.name = DecorCounter.ToString();
      DecorCounter = DecorCounter + 200;
   }
}
