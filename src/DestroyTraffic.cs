using UnityEngine;

public class DestroyTraffic : MonoBehaviour
{
   /// <summary>
   /// Removes AI cars without unregistering their AudioSource from DecorScript.
   /// </summary>
   void OnTriggerEnter(Collider col)
   {
      if(col.CompareTag("AI"))
      {
         Destroy(col.gameObject);
      }
   }
}
