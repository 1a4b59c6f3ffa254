/*
 * Trigger that destroys the parent of "Spawner"-tagged colliders and unregisters, then destroys,
 * "AI"-tagged objects.
 */
using UnityEngine;

public class DestroyDecor : MonoBehaviour
{
   public int COUNTER;
   public DecorScript deco;


   void OnTriggerEnter(Collider col)
   {
      if(col.CompareTag("Spawner"))
      {
         Destroy(col.transform.parent.gameObject);
      }

        if(col.CompareTag("AI"))
        {
            deco.RemoveCar(col.GetComponent<AudioSource>());
            Destroy(col.gameObject);
        }
   }

}
