/*
 * Shows help by moving this object to a fixed point for six seconds, swapping which of two buttons
 * is visible, then restoring both.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boton : MonoBehaviour
{
    private Vector3 posicionInicial;
    public GameObject player;

    public GameObject boton;
    public GameObject botonSalida;

    public void Ayuda()
    {
        // Saved here so MostrarAyuda can put the object back after its six-second wait.
        posicionInicial = transform.position;
        StartCoroutine(MostrarAyuda());
    }

    IEnumerator MostrarAyuda()
    {
        botonSalida.SetActive(true);
        boton.SetActive(false);

        transform.position = new Vector3(63, 74.9f, -12);

        yield return new WaitForSeconds(6);
        boton.SetActive(true);
        botonSalida.SetActive(false);
        transform.position = posicionInicial;
        
    }
}
