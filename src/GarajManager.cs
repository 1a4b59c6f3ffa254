/*
 * Runs the garage car selector. A deferred Start reads each car's Locked, Speed, Handling and
 * Breaking ints from PlayerPrefs into arrays indexed by car number, shows the saved car and fills
 * the three sliders. The left and right wrappers keep the selection between 1 and NoCar minus 1.
 * The coroutines they start hide the old GarajCarID, show the new one, toggle the locked panel and
 * Play button, refresh the sliders and purchase states, and reset the upgrade panels. GameMode and
 * BackToMM write PlayerPrefs and then load the Loading scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GarajManager : MonoBehaviour
{

    public GoogleAnalyticsV4 gav;
    public GameObject Kamera;
    public GarajCarID[] car;
    public ColorManager CarColor;
    public WheelManager CarWheel;
    /// <summary>
    /// Length of car; selectable positions run from 1 to NoCar - 1.
    /// </summary>
    public int NoCar;
    public int pozitieMasina;
    /// <summary>
    /// Per-car values indexed by car number; Start's loop begins at 1, so slot 0 is never read from
    /// PlayerPrefs. In LockedCars, 0 means the car is locked.
    /// </summary>
    public int[] LockedCars;
    public int[] Speed;
    public int[] Handling;
    public int[] Breaking;

    public Slider SpeedSlider;
    public Slider HandlingSlider;
    public Slider BreakingSlider;
    public Button _Play;
    public GameObject LockedPanel;

    public UpgradeGaraj speedGaraj;
    public UpgradeGaraj handlingGaraj;
    public UpgradeGaraj breakingGaraj;

    public string ColorValue;

    void Update()
    {
        ColorValue = CarColor.ColorNo;
    }

    /// <summary>
    /// Running Start as a coroutine and yielding once moves the setup to a later frame, after the
    /// first frame's other Start calls have run.
    /// </summary>
    private IEnumerator Start()
    {
        yield return new WaitForSeconds(0f);
        NoCar = car.Length;
        LockedCars = new int[NoCar];
        Speed = new int[NoCar];
        Handling = new int[NoCar];
        Breaking = new int[NoCar];
        pozitieMasina = PlayerPrefs.GetInt("car");
        // A missing "car" key reads as 0, which is mapped to the first selectable car, 1.
        if (pozitieMasina == 0)
        {
            pozitieMasina = 1;
        }
        gav.LogEvent("Car", "Select", pozitieMasina.ToString(), 1);

        car[pozitieMasina].gameObject.SetActive(true);
        car[pozitieMasina].enabled = true;
        // Reads every car's stats up front, so switching cars only indexes the arrays. A missing
        // key reads as 0, so a car with no stored Locked value counts as locked.
        for (int i = 1; i < NoCar; i++)
        {
            LockedCars[i] = CheckCarStats("Car" + i.ToString(), "Locked");
            Speed[i] = CheckCarStats("Car" + i.ToString(), "Speed");
            Handling[i] = CheckCarStats("Car" + i.ToString(), "Handling");
            Breaking[i] = CheckCarStats("Car" + i.ToString(), "Breaking");
        }
        car[pozitieMasina].CheckCarColorPref(pozitieMasina);
        car[pozitieMasina].CheckCarRim(pozitieMasina);
        SpeedSlider.value = Speed[pozitieMasina];
        HandlingSlider.value = Handling[pozitieMasina];
        BreakingSlider.value = Breaking[pozitieMasina];
        Kamera.SetActive(true);
    }

    private int CheckCarStats(string masina, string Stat)
    {
        return PlayerPrefs.GetInt(masina + Stat);
    }

    private int CheckRimStat(string masina, string Stat)
    {
        return PlayerPrefs.GetInt(masina + Stat);
    }

    /// <summary>
    /// Destroys every object named Roata among this object and its active descendants, since the
    /// plain GetComponentsInChildren call skips inactive ones. Destroy takes effect at the end of
    /// the frame.
    /// </summary>
    public void DeleteWheels()
    {
        Transform[] Wheels = GetComponentsInChildren<Transform>();
        for (int i = 0; i <= Wheels.Length - 1; i++)
        {
            if (Wheels[i].gameObject.name == "Roata")
            {
                Destroy(Wheels[i].gameObject);
            }
        }
    }

    public void BackToMM()
    {
        PlayerPrefs.SetString("level", "MM");
        Application.LoadLevel("Loading");
    }

    /// <summary>
    /// Saves the choice for the next scene. The car index is always stored. The color falls back to
    /// galben when ColorNo is empty. The rim is written only when RimNo is not 0, so otherwise the
    /// rim stored earlier is kept.
    /// </summary>
    public void GameMode()
    {
        PlayerPrefs.SetInt("car", pozitieMasina);
        if (CarColor.ColorNo != string.Empty)
        {
            PlayerPrefs.SetString("color", CarColor.ColorNo);
        }
        else
        {
            PlayerPrefs.SetString("color", "galben");
        }
        if (CarWheel.RimNo != 0)
        {
            PlayerPrefs.SetInt("rim", CarWheel.RimNo);
        }
        PlayerPrefs.SetString("level", "GameMode");
        Application.LoadLevel("Loading");
    }

    /// <summary>
    /// Re-reads the shown car's stored stat, for example after an upgrade, and moves the slider to
    /// it; the handling and breaking versions below do the same.
    /// </summary>
    public void refreshSpeed()
    {
        Speed[pozitieMasina] = CheckCarStats("Car" + pozitieMasina.ToString(), "Speed");
        SpeedSlider.value = Speed[pozitieMasina];
    }

    public void refreshHandling()
    {
        Handling[pozitieMasina] = CheckCarStats("Car" + pozitieMasina.ToString(), "Handling");
        HandlingSlider.value = Handling[pozitieMasina];
    }

    public void refreshBreaking()
    {
        Breaking[pozitieMasina] = CheckCarStats("Car" + pozitieMasina.ToString(), "Breaking");
        BreakingSlider.value = Breaking[pozitieMasina];
    }



    /// <summary>
    /// With NoCar = 5, right stops at 4 and left stops at 1, so changeRight and changeLeft never
    /// index outside car.
    /// </summary>
    public void changeRightWrapper()
    {
        if (pozitieMasina == NoCar - 1)
        {
            return;
        }
        else
        {
            StartCoroutine(changeRight());
        }

    }

    public void changeLeftWrapper()
    {
        if (pozitieMasina == 1)
        {
            return;
        }
        else
        {
            StartCoroutine(changeLeft());
        }

    }

    public IEnumerator changeRight()
    {

        // pozitieMasina changes before the wait, so a second tap in the same frame already sees
        // the new position and the wrapper's bound check holds. masinaTemp keeps the car that must
        // be hidden.
        int masinaTemp = pozitieMasina;
        pozitieMasina++;
        yield return new WaitForSeconds(0f);

        // A Locked value of 0 disables Play and shows the locked panel for the new car.
        if (LockedCars[pozitieMasina] == 0)
        {
            LockedPanel.SetActive(true);
            LockedPanel.GetComponent<LockedCarGarajScript>().ChangeLocked();
            _Play.interactable = false;
        }
        else
        {
            LockedPanel.SetActive(false);
            _Play.interactable = true;
        }


        // Hides the old car by turning off its body renderer, its GameObject and its GarajCarID
        // component.
        car[masinaTemp].caroserie.GetComponent<MeshRenderer>().enabled = false;
        car[masinaTemp].gameObject.SetActive(false);

        car[masinaTemp].enabled = false;
        masinaTemp++;

        car[masinaTemp].gameObject.SetActive(true);
        car[masinaTemp].enabled = true;
        car[masinaTemp].caroserie.GetComponent<MeshRenderer>().enabled = true;

        // Puts the new car's colorID into the shared "color" key and saves it at once.
        PlayerPrefs.SetString("color", car[masinaTemp].colorID);
        PlayerPrefs.Save();
        SpeedSlider.value = Speed[masinaTemp];
        HandlingSlider.value = Handling[masinaTemp];
        BreakingSlider.value = Breaking[masinaTemp];
        car[masinaTemp].CheckCarColorPref(masinaTemp);
        car[masinaTemp].CheckCarRim(masinaTemp);
        speedGaraj.ResetUpgrades();
        handlingGaraj.ResetUpgrades();
        breakingGaraj.ResetUpgrades();

        gav.LogEvent("Car", "Select", pozitieMasina.ToString(), 1);
    }

    /// <summary>
    /// Mirror of changeRight that steps to the previous car, with the same ordering reasons.
    /// </summary>
    public IEnumerator changeLeft()
    {
        int masinaTemp = pozitieMasina;
        pozitieMasina--;
        yield return new WaitForSeconds(0f);
        if (LockedCars[pozitieMasina] == 0)
        {
            LockedPanel.SetActive(true);
            _Play.interactable = false;
            LockedPanel.GetComponent<LockedCarGarajScript>().ChangeLocked();
        }
        else
        {
            LockedPanel.SetActive(false);
            _Play.interactable = true;
        }


        car[masinaTemp].caroserie.GetComponent<MeshRenderer>().enabled = false;
        car[masinaTemp].gameObject.SetActive(false);

        car[masinaTemp].enabled = false;
        masinaTemp--;

        car[masinaTemp].enabled = true;
        car[masinaTemp].gameObject.SetActive(true);
        car[masinaTemp].caroserie.GetComponent<MeshRenderer>().enabled = true;

        PlayerPrefs.SetString("color", car[masinaTemp].colorID);
        PlayerPrefs.Save();
        SpeedSlider.value = Speed[masinaTemp];
        HandlingSlider.value = Handling[masinaTemp];
        BreakingSlider.value = Breaking[masinaTemp];
        car[masinaTemp].CheckCarColorPref(masinaTemp);
        car[masinaTemp].CheckCarRim(masinaTemp);
        speedGaraj.ResetUpgrades();
        handlingGaraj.ResetUpgrades();
        breakingGaraj.ResetUpgrades();
        gav.LogEvent("Car", "Select", pozitieMasina.ToString(), 1);
    }

}
