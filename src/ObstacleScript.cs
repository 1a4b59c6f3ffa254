using UnityEngine;

public class ObstacleScript : MonoBehaviour 
{
    public float objectSpeed = -0.5f;   // Speed at which the objects are moving


    void Update()
    {
        // Fixed step per frame along local y, so speed scales with frame rate.
        transform.Translate(0, objectSpeed, 0);  // Coin movement
    }
}
