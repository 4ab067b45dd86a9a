using UnityEngine;

public class RotacionLetras : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {

        // 45 degrees per second around Y, turning the opposite way, independent of frame rate.
        transform.Rotate(new Vector3(0, -45, 0) * Time.deltaTime);
    }
}
