// The start: does the host's part, as Unity's scene and on-screen buttons would, on the stand-in in
// stubs/, and plays the game from typed commands.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class Juego
{
    public Player jugador;
    public GameObject camara, inicio, ayuda, salida;

    public Juego()
    {
        // Resets the static scene, input and closed flag first, because every GameObject made
        // after this adds itself to Escena.objetos and each test builds a new Juego.
        Escena.Limpiar();
        // Floor on layer 8, the only bit set in groundLayer below: 80 long and centered at z 25,
        // so it spans z -15 to 65, with its top at y 0.
        Crear("Suelo", "Untagged", new Vector3(0, -0.5f, 25), new Vector3(4, 1, 80), false).layer = 8;

        GameObject j = Crear("Jugador", "Untagged", new Vector3(0, 0.5f, 0), new Vector3(1, 1, 1), false);
        j.AddComponent<Rigidbody>();
        j.AddComponent<AudioSource>();
        jugador = j.AddComponent<Player>();
        // groundCheck follows the player through its parent: its world position is the player's
        // plus (0, -0.5, 0), e.g. y 0.5 - 0.5 = 0, the player's bottom face.
        jugador.groundCheck = new Transform { parent = j.transform, localPosition = new Vector3(0, -0.5f, 0) };
        jugador.groundLayer = 1 << 8;
        jugador.letra = new AudioClip { name = "letra" };
        jugador.victory = new AudioClip { name = "victory" };

        inicio = new GameObject("Inicio");
        ayuda = new GameObject("Ayuda");
        // Help and exit start hidden, and Comando ignores Ayuda and Chao while their objects are
        // inactive.
        ayuda.SetActive(false);
        salida = new GameObject("Salida");
        salida.SetActive(false);
        salida.AddComponent<Salir>();
        jugador.boton = ayuda;
        jugador.winText = new GameObject("Ganaste");
        jugador.winText.SetActive(false);
        jugador.countText = new GameObject("Letras").AddComponent<Text>();
        jugador.countText.text = "LETRAS:";

        camara = new GameObject("Camara");
        camara.transform.position = new Vector3(8, 4, -6);
        CameraControl control = camara.AddComponent<CameraControl>();
        control.player = j;
        control.ini = inicio;
        control.ayuda = ayuda;
        Boton boton = camara.AddComponent<Boton>();
        boton.player = j;
        boton.boton = ayuda;
        boton.botonSalida = salida;

        Vector3 letra = new Vector3(1, 1, 1);
        Crear("PickUp", "Pick Up", new Vector3(0, 0.5f, 4), letra, true).AddComponent<Rotacion>();
        // The block is solid, not a trigger, so touching it raises OnCollisionEnter rather than
        // OnTriggerEnter in Escena.Mover.
        GameObject bloque = Crear("Bloque", "Untagged", new Vector3(0, 0.5f, 8), letra, false);
        bloque.AddComponent<AudioSource>();
        bloque.AddComponent<SonidoLetras>().letra = new AudioClip { name = "bloque" };
        string[] vocales = { "A", "E", "I", "O", "U" };
        for (int i = 0; i < vocales.Length; i++)
        {
            // Each vowel is tagged with its own letter and set on the path at z 32, 36, 40, 44 and
            // 48, one every 4 units.
            GameObject vocal = Crear(vocales[i], vocales[i], new Vector3(0, 0.5f, 32 + 4 * i), letra, true);
            vocal.AddComponent<RotacionLetras>();
            vocal.AddComponent<CambioTamaño>();
        }
    }

    GameObject Crear(string nombre, string etiqueta, Vector3 posicion, Vector3 tamaño, bool disparador)
    {
        GameObject objeto = new GameObject(nombre) { tag = etiqueta };
        objeto.transform.position = posicion;
        // Every object made here gets a box of the given size; with disparador it is a trigger,
        // which reports contact but never stops a falling body.
        Collider caja = objeto.AddComponent<Collider>();
        caja.size = tamaño;
        caja.isTrigger = disparador;
        return objeto;
    }

    // One typed command. A click on a button whose object is inactive does nothing, as on screen.
    public void Comando(string linea)
    {
        // Extra spaces are dropped; an empty or blank line leaves no words, so the switch gets an
        // empty string and prints the command list.
        string[] palabras = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float segundos = 0;
        switch (palabras.Length > 0 ? palabras[0] : "")
        {
            case "Left":
                jugador.Left();
                break;
            case "Right":
                jugador.Right();
                break;
            case "Jump":
                // Jump is queued as an input press, not called on the player, so it takes effect
                // only when a later wait runs a frame.
                Input.Pulsar("Jump");
                break;
            case "Ayuda":
                if (ayuda.activeSelf)
                {
                    camara.GetComponent<Boton>().Ayuda();
                }
                break;
            case "Chao":
                if (salida.activeSelf)
                {
                    salida.GetComponent<Salir>().Chao();
                }
                break;
            // Invariant culture keeps the dot as the decimal mark; a wait with no number, a bad
            // number or extra words falls through to the command list.
            case "wait" when palabras.Length == 2
                && float.TryParse(palabras[1], NumberStyles.Float, CultureInfo.InvariantCulture, out segundos):
                Esperar(segundos);
                break;
            default:
                Console.WriteLine("Comandos: Left, Right, Jump, Ayuda, Chao, wait S");
                break;
        }
    }

    void Esperar(float segundos)
    {
        // Seconds become frames of 0.02 s, e.g. wait 1 = 50 frames and wait 0.78 = 39; the loop
        // stops early once Application.Quit has run.
        for (int i = Escena.Fotogramas(segundos); i > 0 && !Application.cerrada; i--)
        {
            Escena.Fotograma();
        }
        // Prints every object, inactive ones too, with its Text, or nothing for objects that have
        // none.
        foreach (GameObject objeto in Escena.objetos)
        {
            Transform t = objeto.transform;
            Console.WriteLine("{0} {1} pos {2} rot {3} escala {4} {5}", objeto.name,
                objeto.activeSelf ? "activo" : "inactivo", t.position, t.eulerAngles, t.localScale,
                objeto.GetComponent<Text>()?.text);
        }
    }

    static void Main()
    {
        Juego juego = new Juego();
        string linea;
        while (!Application.cerrada && (linea = Console.ReadLine()) != null)
        {
            juego.Comando(linea);
        }
    }
}
