/*
 * Loads the letra clip into the AudioSource at start and plays it on each collision.
 */
using UnityEngine;

public class SonidoLetras : MonoBehaviour
{
    public AudioClip letra;

    private AudioSource fuenteAudio;

    private void Start()
    {
        fuenteAudio = GetComponent<AudioSource>();
        fuenteAudio.clip = letra;




    }



    void Update()
    {

    }


    void OnCollisionEnter(Collision objeto)
    {
        fuenteAudio.Play();
    }
}
