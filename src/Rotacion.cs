/*
 * Spins this object about its local Z axis at 45 degrees per second.
 */
using UnityEngine;

public class Rotacion : MonoBehaviour
{

    void Update()
    {

        transform.Rotate(new Vector3(0, 0, 45) * Time.deltaTime);
    }
}
