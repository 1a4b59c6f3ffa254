/*
 * Shows the platform at once, then one frame later hides LoadingText, shows the canvas and
 * destroys its own GameObject.
 */
using System.Collections;
using UnityEngine;

public class GarajInit : MonoBehaviour
{

    public GameObject LoadingText;
    public GameObject platforma;
    public GameObject _Canvas;

    void Start()
    {
        platforma.SetActive(true);
        StartCoroutine(delay());
    }

    IEnumerator delay()
    {
        yield return new WaitForSeconds(0f);
        LoadingText.SetActive(false);
        _Canvas.SetActive(true);
        Destroy(this.gameObject);
    }
}
