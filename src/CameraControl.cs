/*
 * Keeps the camera at a fixed offset from the player while it is below a height limit, and after
 * six seconds swaps which of two objects is visible.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraControl : MonoBehaviour {

    public GameObject player;
    private Vector3 offset;

    public GameObject ini;
    public GameObject ayuda;

    // Use this for initialization
    void Start () 
    {
        offset = transform.position - player.transform.position;
        StartCoroutine(inicio());
    }
    
    // LateUpdate is called after Update each frame
    void LateUpdate () 
    {
        // At a y of 70 or above the camera stops following and stays where it is.
        if(transform.position.y < 70)
        {
            transform.position = player.transform.position + offset;
        }
    }

    IEnumerator inicio()
    {
        yield return new WaitForSeconds(6);
        ini.SetActive(false);
        ayuda.SetActive(true);
    }
}
