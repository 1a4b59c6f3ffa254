using UnityEngine;

public class ObjectDestroyer : MonoBehaviour
{
    
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	/// <summary>
	/// Destroys whatever enters this trigger, whatever its tag.
	/// </summary>
	void OnTriggerEnter(Collider other){
		Destroy (other.gameObject);
	}
}
