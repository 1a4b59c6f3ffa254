using UnityEngine;

public class DestroyTraffic : MonoBehaviour
{
   public DecorScript deco;

   /// <summary>
   /// Removes AI cars, first unregistering their AudioSource from DecorScript, as DestroyDecor does.
   /// </summary>
   void OnTriggerEnter(Collider col)
   {
      if(col.CompareTag("AI"))
      {
         deco.RemoveCar(col.GetComponent<AudioSource>());
         Destroy(col.gameObject);
      }
   }
}
