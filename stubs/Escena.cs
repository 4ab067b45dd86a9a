// Stand-in for the Unity engine, written for this project: the one running scene, its frames, its
// coroutines and a plain physics step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Escena
    {
        public static List<GameObject> objetos = new List<GameObject>();
        static List<(MonoBehaviour dueño, IEnumerator rutina, int fotograma)> rutinas =
            new List<(MonoBehaviour, IEnumerator, int)>();
        static int fotograma;

        public static void Limpiar()
        {
            objetos.Clear();
            rutinas.Clear();
            fotograma = 0;
            Input.pulsados.Clear();
            Application.cerrada = false;
        }

        // One frame of Time.deltaTime: the physics step, Update (after Start), coroutines, LateUpdate.
        public static void Fotograma()
        {
            fotograma++;
            Input.actuales = Input.pulsados;
            Input.pulsados = new HashSet<string>();

            foreach (Rigidbody cuerpo in Activos<Rigidbody>())
            {
                Mover(cuerpo);
            }
            foreach (MonoBehaviour comportamiento in Activos<MonoBehaviour>())
            {
                if (!comportamiento.iniciado)
                {
                    comportamiento.iniciado = true;
                    Enviar(comportamiento, "Start");
                }
                Enviar(comportamiento, "Update");
            }
            foreach (var r in rutinas.ToArray())
            {
                // A coroutine whose object is inactive is kept and resumes once the object is
                // active again; Unity instead stops an object's coroutines when it is deactivated.
                if (r.fotograma <= fotograma && r.dueño.gameObject.activeSelf)
                {
                    rutinas.Remove(r);
                    Seguir(r.dueño, r.rutina);
                }
            }
            foreach (MonoBehaviour comportamiento in Activos<MonoBehaviour>())
            {
                Enviar(comportamiento, "LateUpdate");
            }
        }

        // Runs a coroutine up to its next yield: WaitForSeconds resumes it after that many seconds of
        // frames, anything else in the next frame.
        internal static void Seguir(MonoBehaviour dueño, IEnumerator rutina)
        {
            if (rutina.MoveNext())
            {
                int espera = rutina.Current is WaitForSeconds w ? Fotogramas(w.segundos) : 1;
                rutinas.Add((dueño, rutina, fotograma + espera));
            }
        }

        /// <summary>
        /// WaitForSeconds becomes a rounded whole number of fixed 0.02 s frames here, while Unity
        /// waits on elapsed scaled time.
        /// </summary>
        public static int Fotogramas(float segundos) => (int)MathF.Round(segundos / Time.deltaTime);

        public static IEnumerable<T> Activos<T>() =>
            objetos.Where(o => o.activeSelf).SelectMany(o => o.componentes.OfType<T>());

        // Unity's messages are found by name, private ones too.
        internal static void Enviar(Component componente, string mensaje, params object[] argumentos)
        {
            MethodInfo metodo = componente.GetType().GetMethod(mensaje,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            metodo?.Invoke(componente, metodo.GetParameters().Length == 0 ? null : argumentos);
        }

        static void EnviarATodos(GameObject objeto, string mensaje, object argumento)
        {
            foreach (MonoBehaviour comportamiento in objeto.componentes.OfType<MonoBehaviour>())
            {
                Enviar(comportamiento, mensaje, argumento);
            }
        }

        static void Mover(Rigidbody cuerpo)
        {
            if (cuerpo.constraints == RigidbodyConstraints.FreezeAll)
            {
                return;
            }
            Transform t = cuerpo.transform;
            Collider propio = cuerpo.GetComponent<Collider>();
            cuerpo.velocity += (new Vector3(0, -9.81f, 0) + cuerpo.fuerza * (1 / cuerpo.mass)) * Time.deltaTime;
            cuerpo.fuerza = new Vector3();
            Vector3 plano = t.position + new Vector3(cuerpo.velocity.x, 0, cuerpo.velocity.z) * Time.deltaTime;
            t.position = plano + new Vector3(0, cuerpo.velocity.y * Time.deltaTime, 0);

            // A vertical move that ends inside a solid collider is taken back, so bodies stand and land.
            if (Activos<Collider>().Any(c => c != propio && !c.isTrigger && Solapan(propio, c)))
            {
                t.position = plano;
                cuerpo.velocity = new Vector3(cuerpo.velocity.x, 0, cuerpo.velocity.z);
            }

            foreach (Collider otro in Activos<Collider>().Where(c => c != propio))
            {
                if (!Solapan(propio, otro))
                {
                    // Leaving an overlap only forgets it; no OnTriggerExit or OnCollisionExit is
                    // sent, unlike Unity.
                    cuerpo.tocando.Remove(otro);
                }
                else if (cuerpo.tocando.Add(otro))
                {
                    bool disparo = otro.isTrigger || propio.isTrigger;
                    string mensaje = disparo ? "OnTriggerEnter" : "OnCollisionEnter";
                    // Horizontal moves into solid boxes are not pushed back, so the body passes
                    // through and only this enter message marks the touch; Unity's physics would
                    // block it.
                    EnviarATodos(cuerpo.gameObject, mensaje, disparo ? (object)otro : new Collision());
                    EnviarATodos(otro.gameObject, mensaje, disparo ? (object)propio : new Collision());
                }
            }
        }

        static bool Solapan(Collider a, Collider b)
        {
            Vector3 d = a.transform.position - b.transform.position;
            return Math.Abs(d.x) * 2 < a.size.x + b.size.x
                && Math.Abs(d.y) * 2 < a.size.y + b.size.y
                && Math.Abs(d.z) * 2 < a.size.z + b.size.z;
        }

        internal static float Distancia(Vector3 punto, Collider c)
        {
            Vector3 d = punto - c.transform.position;
            float x = Math.Max(Math.Abs(d.x) - c.size.x / 2, 0);
            float y = Math.Max(Math.Abs(d.y) - c.size.y / 2, 0);
            float z = Math.Max(Math.Abs(d.z) - c.size.z / 2, 0);
            return MathF.Sqrt(x * x + y * y + z * z);
        }
    }
}
