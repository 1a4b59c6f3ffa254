/*
 * Builds the player's car for the race scene. It instantiates Cars[CarNO] for the saved car under
 * this object, connects its CarAudio to ParentScript2, and applies the saved sound volume and body
 * color. It then passes the taillights object to PlayerControl2 and the wheel placements to
 * SetWheels. All of this runs once in Start, after which the component removes itself.
 */
using UnityEngine;
using System.Text;
using System.Linq;

public class GetCarAP : MonoBehaviour
{

    public int CarNO;
    private string CarColor;
    public PlayerControl2 ParentScript2;
    private Transform[] child;
    private Renderer stopuri;
    public GameObject RotiParent;
    public GameObject[] Cars;
    public Vector3[] WheelPos;
    private Renderer rend;
    public GameObject CUBE;
    public Quaternion[] WheelRot;
    SetWheels setWheels;
    int WheelPosCount;
    // Use this for initialization
    void Start()
    {
        WheelPos = new Vector3[4];



        WheelRot = new Quaternion[4];

        // Same fallback as the garage: a missing or zero "car" value selects car 1.
        CarNO = PlayerPrefs.GetInt("car");
        if (CarNO == 0)
        {
            CarNO = 1;
        }




        // The color key includes the car number; an empty or missing value falls back to galben.
        CarColor = PlayerPrefs.GetString("color" + CarNO.ToString());
        if (string.IsNullOrEmpty(CarColor))
        {
            CarColor = "galben";
        }
        GameObject prefabCar = Instantiate(Cars[CarNO], Vector3.zero, new Quaternion()) as GameObject;
        prefabCar.transform.parent = transform;

        prefabCar.GetComponent<UnitySampleAssets.Vehicles.Car.CarAudio>().carController = ParentScript2;
        // Instantiate placed the car at the world origin; after parenting, the local position is
        // zeroed so the car sits at this object's origin.
        prefabCar.transform.localPosition = Vector3.zero;
        CUBE.transform.localScale = new Vector3(1.20f, 1.20f, 1.20f);
        Renderer[] rends = GetComponentsInChildren<Renderer>();
        AudioSource[] sound = GetComponentsInChildren<AudioSource>();
        foreach (AudioSource sour in sound)
        {
            // GetFloat returns 0 when "Sound" was never saved, which mutes every child source.
            sour.volume = PlayerPrefs.GetFloat("Sound");
        }
        // If several renderers have Body in their name, only the last one found is tinted.
        for (int i = 0; i <= rends.Length - 1; i++)
        {
            if (rends[i].name.Contains("Body"))
                rend = rends[i];
        }
        switch (CarColor)
        {
            case "galben":
                rend.material.SetColor("_Color", Color.yellow);
                rend.material.SetColor("_ReflectColor", Color.grey);
                break;
            case "albastru":
                rend.material.SetColor("_Color", Color.blue);
                rend.material.SetColor("_ReflectColor", Color.grey);
                break;
            case "rosu":
                rend.material.SetColor("_Color", Color.red);
                rend.material.SetColor("_ReflectColor", Color.grey);
                break;
            case "verde":
                rend.material.SetColor("_Color", Color.green);
                rend.material.SetColor("_ReflectColor", Color.grey);
                break;
            case "mov":
                rend.material.SetColor("_Color", Color.magenta);
                rend.material.SetColor("_ReflectColor", Color.grey);
                break;
            case "negru":
                rend.material.SetColor("_Color", Color.black);
                // negru gets a darker reflection tint than the grey used for the other colors; a
                // name that matches no case leaves the material unchanged.
                rend.material.SetColor("_ReflectColor", new Color(0.2f, 0.2f, 0.2f, 1));
                break;
            case "gri":
                rend.material.SetColor("_Color", Color.grey);
                rend.material.SetColor("_ReflectColor", Color.grey);
                break;
        }
        child = GetComponentsInChildren<Transform>();
         setWheels = RotiParent.GetComponent<SetWheels>();
        setWheels.WheelPos = new Vector3[4];
        setWheels.WheelRot = new Quaternion[4];

        // Transforms whose names contain Wheel fill slots 0 to 3 in hierarchy order, so the car
        // needs no more than four, and ChildWheelPos needs that many entries. Positions are copied
        // as local values and rotations as world ones. A later Taillights match replaces an
        // earlier one.
        for (int i = 0; i <= child.Length - 1; i++)
        {
            if (child[i].name.Contains("Taillights"))
            {
                ParentScript2.faruri = child[i].gameObject;
            }
            if (child[i].name.Contains("Wheel"))
            {
                WheelPos[WheelPosCount] = child[i].localPosition;
                WheelRot[WheelPosCount] = child[i].rotation;
                setWheels.WheelPos[WheelPosCount] = child[i].localPosition;
                setWheels.WheelRot[WheelPosCount] = child[i].rotation;
                setWheels.ChildWheelPos[WheelPosCount].localPosition = setWheels.WheelPos[WheelPosCount];
                setWheels.ChildWheelPos[WheelPosCount].rotation = setWheels.WheelRot[WheelPosCount];
                WheelPosCount++;
            }
        }

        // Removes only this component once setup is done; the GameObject and the spawned car
        // remain.
        Destroy(this);
    }
}
