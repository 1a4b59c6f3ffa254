using UnityEngine;

public class PowerupScript : MonoBehaviour
{
    public float objectSpeed = -0.5f;   // Speed at which the objects are moving
    // Update is called once per frame
    void Update()
    {
        // Fixed step per frame along local z, so speed scales with frame rate.
        transform.Translate(0, 0, objectSpeed);
    }
}
