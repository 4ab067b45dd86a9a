/*
 * Closes the running application when Chao is called; the editor ignores this call.
 */
using UnityEngine;

public class Salir : MonoBehaviour
{
    public void Chao()
    {
        Application.Quit();
    }
}
