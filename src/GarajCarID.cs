/*
 * Shows one car in the garage and tracks which of its colors and rims are owned. Start restores
 * the body color saved under "color" plus CarID, falling back to "galben", and spawns the Roata
 * wheel prefab at the first four roti points. CheckCarColorPref and CheckCarRim read ownership
 * flags stored as ints under "Car", the car number, and a color name or rim number. Each color or
 * rim button is clickable only when its flag is 1. Locked items that have a purchase widget get
 * that widget activated with enabler, and owned ones get disabler. GarajManager calls both checks
 * whenever it switches cars.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System.Collections;
using UnityEngine.UI;

public class GarajCarID : MonoBehaviour
{
    public int CarID;
    public Renderer caroserie;
    /// <summary>
    /// Purchase widgets for the four colors that can be locked: Color4 pairs with verde, Color5
    /// with mov, Color6 with negru and Color7 with gri.
    /// </summary>
    public ColorPurchase Color4;
    public ColorPurchase Color5;
    public ColorPurchase Color6;
    public ColorPurchase Color7;
    /// <summary>
    /// Purchase widgets for rims 5 to 10, each paired with the rim button of the same number; rims
    /// 1 to 4 have no widget here.
    /// </summary>
    public RimPurchase r5;
    public RimPurchase r6;
    public RimPurchase r7;
    public RimPurchase r8;
    public RimPurchase r9;
    public RimPurchase r10;
    /// <summary>
    /// Wheel spawn points; Start reads indices 0 to 3, so at least four entries are needed.
    /// </summary>
    public Transform[] roti;
    public GameObject Roata;
    /// <summary>
    /// Color name read in Start; GarajManager copies it into the shared "color" key when this car
    /// becomes the shown one.
    /// </summary>
    public string colorID;
    public Button galben;
    public Button albastru;
    public Button rosu;
    public Button verde;
    public Button mov;
    public Button negru;
    public Button gri;
    public Button rim1;
    public Button rim2;
    public Button rim3;
    public Button rim4;
    public Button rim5;
    public Button rim6;
    public Button rim7;
    public Button rim8;
    public Button rim9;
    public Button rim10;
    public bool Locked = true;
    void Start()
    {
        CheckCarRim(CarID);
        caroserie.GetComponent<MeshRenderer>().enabled = true;
        // Writing the default first gives a car that was never colored a stored value, so colorID
        // is never empty after Start.
        if (!PlayerPrefs.HasKey("color" + CarID.ToString()))
        {
            PlayerPrefs.SetString("color" + CarID.ToString(), "galben");
        }
        string color = PlayerPrefs.GetString("color" + CarID.ToString());
        colorID = color;
        // Renderer.material gives this renderer its own material instance, so the tint stays on
        // this car. A name that matches no case leaves the color as it was, but colorID still
        // keeps that name.
        switch (color)
        {
            case "galben":
                caroserie.material.SetColor("_Color", Color.yellow);
                break;
            case "albastru":
                caroserie.material.SetColor("_Color", Color.blue);
                break;
            case "rosu":
                caroserie.material.SetColor("_Color", Color.red);
                break;
            case "verde":
                caroserie.material.SetColor("_Color", Color.green);
                break;
            case "mov":
                caroserie.material.SetColor("_Color", Color.magenta);
                break;
            case "negru":
                caroserie.material.SetColor("_Color", Color.black);
                break;
            case "gri":
                caroserie.material.SetColor("_Color", Color.grey);
                break;
            default:
                break;
        }

        // Spawns one wheel per spawn point 0 to 3; the fixed name Roata is what
        // GarajManager.DeleteWheels matches when it removes wheels.
        for (int i = 0; i <= 3; i++)
        {
            GameObject Wheel = Instantiate(Roata, roti[i].position, roti[i].rotation) as GameObject;
            Wheel.transform.parent = transform;
            Wheel.name = "Roata";
        }
        
    }

    /// <summary>
    /// Spawns a single wheel at spawn point i; the zero-length wait still moves the spawn to a
    /// later frame instead of running it inside the caller.
    /// </summary>
    public IEnumerator ChangeWheel(int i)
    {
        yield return new WaitForSeconds(0f);
        GameObject Wheel = Instantiate(Roata, roti[i].position, roti[i].rotation) as GameObject;
        Wheel.transform.parent = transform;
        Wheel.name = "Roata";
    }

    /// <summary>
    /// Reads the flag at key masina plus color, so "Car3" and "mov" read "Car3mov"; GetInt returns
    /// 0 for a missing key, which the checks below treat as not owned.
    /// </summary>
    public int ReturnCarColor(string masina, string color)
    {
        return PlayerPrefs.GetInt(masina + color);
    }

    private int CheckCarColor(string masina, string color)
    {
        return PlayerPrefs.GetInt(masina + color);
    }
    private int CheckCarRim(string masina, string Stat)
    {
        return PlayerPrefs.GetInt(masina + Stat);
    }

    /// <summary>
    /// Example: with Car2verde unset, verde reads 0, so its button is disabled and Color4 is
    /// activated with enabler so the color can be bought. galben, albastru and rosu only get their
    /// button state set here.
    /// </summary>
    public void CheckCarColorPref(int k)
    {
        galben.interactable = CheckCarColor("Car" + k.ToString(), "galben") == 1;
        albastru.interactable = CheckCarColor("Car" + k.ToString(), "albastru") == 1;
        rosu.interactable = CheckCarColor("Car" + k.ToString(), "rosu") == 1;
        verde.interactable = CheckCarColor("Car" + k.ToString(), "verde") == 1;
        mov.interactable = CheckCarColor("Car" + k.ToString(), "mov") == 1;
        negru.interactable = CheckCarColor("Car" + k.ToString(), "negru") == 1;
        gri.interactable = CheckCarColor("Car" + k.ToString(), "gri") == 1;

        if (verde.interactable == false)
        {
            Color4.gameObject.SetActive(true);
            Color4.enabler();
        }
        else
            Color4.disabler();
        if (mov.interactable == false)
        {
            Color5.gameObject.SetActive(true);
            Color5.enabler();
        }
        else
            Color5.disabler();

        if (negru.interactable == false)
        {
            Color6.gameObject.SetActive(true);
            Color6.enabler();
        }
        else
            Color6.disabler();
        if (gri.interactable == false)
        {
            Color7.gameObject.SetActive(true);
            Color7.enabler();
        }
        else
            Color7.disabler();
    }

    /// <summary>
    /// Rim keys are "Car", then k, then the rim number 1 to 10, so k = 4 and rim 10 read "Car410".
    /// Only rims 5 to 10 show a purchase widget when locked.
    /// </summary>
    public void CheckCarRim(int k)
    {
        rim1.interactable = CheckCarRim("Car" + k.ToString(), "1") == 1;
        rim2.interactable = CheckCarRim("Car" + k.ToString(), "2") == 1;
        rim3.interactable = CheckCarRim("Car" + k.ToString(), "3") == 1;
        rim4.interactable = CheckCarRim("Car" + k.ToString(), "4") == 1;
        rim5.interactable = CheckCarRim("Car" + k.ToString(), "5") == 1;
        rim6.interactable = CheckCarRim("Car" + k.ToString(), "6") == 1;
        rim7.interactable = CheckCarRim("Car" + k.ToString(), "7") == 1;
        rim8.interactable = CheckCarRim("Car" + k.ToString(), "8") == 1;
        rim9.interactable = CheckCarRim("Car" + k.ToString(), "9") == 1;
        rim10.interactable = CheckCarRim("Car" + k.ToString(), "10") == 1;

        if (rim5.interactable == false)
        {
            r5.gameObject.SetActive(true);
            r5.enabler();
        }
        else
            r5.disabler();
        if (rim6.interactable == false)
        {
            r6.gameObject.SetActive(true);
            r6.enabler();
        }
        else
            r6.disabler();
        if (rim7.interactable == false)
        {
            r7.gameObject.SetActive(true);
            r7.enabler();
        }
        else
            r7.disabler();
        if (rim8.interactable == false)
        {
            r8.gameObject.SetActive(true);
            r8.enabler();
        }
        else
            r8.disabler();
        if (rim9.interactable == false)
        {
            r9.gameObject.SetActive(true);
            r9.enabler();
        }
        else
            r9.disabler();
        if (rim10.interactable == false)
        {
            r10.gameObject.SetActive(true);
            r10.enabler();
        }
        else
            r10.disabler();

    }

}
