/*
 * Copies each slider's value into its label as text, so a value of 7 shows as "7".
 */
using UnityEngine;
using UnityEngine.UI;

public class GarajStats : MonoBehaviour
{
    public Slider speed;
    public Slider handling;
    public Slider breaking;
    public Text speetT;
    public Text handlingT;
    public Text breakingT;


    public void ChangeSpeed()
    {
        speetT.text = speed.value.ToString();
    }

    public void ChangeHandling()
    {
        handlingT.text = handling.value.ToString();
    }

    public void ChangeBreaking()
    {
        breakingT.text = breaking.value.ToString();
    }
}
