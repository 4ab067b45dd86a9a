// Stand-in for the Unity engine, written for this project: only the types and members that src/ and
// the start call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);

        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
        public Vector3 eulerAngles { get; set; }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mascara) => mascara.value;
        public static implicit operator LayerMask(int valor) => new LayerMask { value = valor };
    }

    public enum RigidbodyConstraints { None, FreezeAll }

    public class HideInInspector : Attribute { }

    public class WaitForSeconds
    {
        public float segundos;

        public WaitForSeconds(float segundos)
        {
            this.segundos = segundos;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed here; in Unity it is the measured length of the last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Input
    {
        // A button pressed by the start counts as down in the next frame only.
        internal static HashSet<string> pulsados = new HashSet<string>(), actuales = new HashSet<string>();

        public static void Pulsar(string boton) => pulsados.Add(boton);
        public static bool GetButtonDown(string boton) => actuales.Contains(boton);
    }

    public static class Application
    {
        public static bool cerrada;

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            cerrada = true;
        }
    }

    public class GameObject
    {
        public string name;
        /// <summary>
        /// Any string is accepted as a tag, unlike Unity, which throws when a tag that is not
        /// defined is assigned.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform = new Transform();
        internal List<Component> componentes = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Escena.objetos.Add(this);
        }

        /// <summary>
        /// Only sets the flag; no OnEnable or OnDisable message is sent, unlike Unity.
        /// </summary>
        public void SetActive(bool valor) => activeSelf = valor;
        public bool CompareTag(string etiqueta) => tag == etiqueta;
        public T GetComponent<T>() => componentes.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T componente = new T { gameObject = this };
            componentes.Add(componente);
            Escena.Enviar(componente, "Awake");
            return componente;
        }
    }

    public class Transform
    {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Vector3 position
        {
            // The parent's rotation and scale are ignored, unlike Unity, which applies them.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        /// <summary>
        /// Angles just add up with no wrap, so they can go negative or past 360, while Unity reads
        /// eulerAngles back within 0 to 360.
        /// </summary>
        public void Rotate(Vector3 angulos) => eulerAngles += angulos;
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool iniciado;

        public void StartCoroutine(IEnumerator rutina) => Escena.Seguir(this, rutina);
    }

    // A box of the given size round its object's position, solid or a trigger.
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;
    }

    public class Collision { }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
        internal Vector3 fuerza;
        internal HashSet<Collider> tocando = new HashSet<Collider>();

        public Quaternion rotation
        {
            set => transform.eulerAngles = value.eulerAngles;
        }

        public void AddForce(Vector3 force) => fuerza += force;
        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
    }

    public class AudioClip
    {
        public string name;
    }

    // Plays by writing the clip's name on standard output, in place of the speaker.
    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play() => Console.WriteLine("sonido: " + clip.name);
    }

    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
            Escena.Activos<Collider>()
                .Where(c => (layerMask & 1 << c.gameObject.layer) != 0 && Escena.Distancia(position, c) <= radius)
                .ToArray();
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
