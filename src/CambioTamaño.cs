/*
 * Pulses an object's scale, growing and then shrinking it in equal steps.
 */
using UnityEngine;

public class CambioTamaño : MonoBehaviour
{
    public float Incremento = 0.01f;
    public int Contador = 1;
    public bool Aumento = true;


    void Update()
    {
        if (Aumento)
        {
            Contador++;

            // Rising from 1 to 40 hits ten multiples of four, giving ten growth steps.
            if (Contador % 4 == 0)
            {
                transform.localScale += new Vector3(Incremento, Incremento, Incremento);
            }
            if (Contador == 40)
            {
                Aumento = false;
            }

        }


        // This is not an else, so the frame that reaches 40 starts descending at once; 36 down to
        // 0 gives ten matching shrinks.
        if (!Aumento)
        {
            Contador--;

            if (Contador % 4 == 0)
            {
                transform.localScale += new Vector3(-Incremento, -Incremento, -Incremento);
            }

            if (Contador == 0)
            {
                Aumento = true;
            }
        }
    }
}
