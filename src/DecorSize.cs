/*
 * Stores a Vector3 marime, which nothing shown here reads.
 */
using UnityEngine;

public class DecorSize : MonoBehaviour
{
public Vector3 marime;
}
