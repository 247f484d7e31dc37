// Stand-in for the Unity engine's scene: objects, their components and a plain physics step. The
// engine is not here; the host sends the messages (Awake, Start, Update) that the engine would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static readonly List<GameObject> scene = new List<GameObject>();

        internal static void AddToScene(GameObject gameObject)
        {
            scene.Add(gameObject);
        }

        /// <summary>
        /// Only a game object leaves the scene, and at once; Unity also destroys components, and
        /// only after the current frame's updates.
        /// </summary>
        public static void Destroy(Object obj)
        {
            scene.Remove(obj as GameObject);
        }

        // Every object of type T in the scene: game objects, or components of them.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            if (typeof(T) == typeof(GameObject))
                return scene.Cast<T>().ToArray();
            return scene.SelectMany(gameObject => gameObject.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            AddToScene(this);
        }

        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public void SendMessage(string methodName)
        {
            // A message with no receiver is silently ignored here; Unity's SendMessage logs an
            // error by default when no component has the method.
            Send(methodName, new object[0]);
        }

        public void SendMessage(string methodName, object value)
        {
            Send(methodName, new object[] { value });
        }

        // Calls the method on each MonoBehaviour, whatever its access and whichever class declares it.
        private void Send(string methodName, object[] args)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                for (Type type = behaviour.GetType(); type != null; type = type.BaseType)
                {
                    MethodInfo method = type.GetMethods(flags).FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
                    if (method != null)
                    {
                        method.Invoke(behaviour, args);
                        break;
                    }
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    // The scenes here have no parents, so position and localPosition are one value.
    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;

        public Vector3 localPosition
        {
            get { return position; }
            set { position = value; }
        }

        public Vector3 forward
        {
            get
            {
                double pitch = eulerAngles.x * Math.PI / 180;
                double yaw = eulerAngles.y * Math.PI / 180;
                return new Vector3((float)(Math.Cos(pitch) * Math.Sin(yaw)), (float)-Math.Sin(pitch), (float)(Math.Cos(pitch) * Math.Cos(yaw)));
            }
        }

        /// <summary>
        /// Adds the angles to eulerAngles; Unity turns about the object's own axes, which agrees
        /// with this for a yaw while pitch and roll are 0.
        /// </summary>
        public void Rotate(Vector3 eulers)
        {
            eulerAngles = new Vector3(Wrap(eulerAngles.x + eulers.x), Wrap(eulerAngles.y + eulers.y), Wrap(eulerAngles.z + eulers.z));
        }

        private static float Wrap(float degrees)
        {
            degrees %= 360;
            return degrees < 0 ? degrees + 360 : degrees;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
    }

    public class SphereCollider : Component
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        internal Collision(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }

        public GameObject gameObject { get; private set; }
    }

    public static class Physics
    {
        private static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();

        // Moves every body by its velocity, then tells both objects of each pair of spheres that
        // start or stop touching.
        public static void Simulate(float step)
        {
            // Unlike Unity there is no gravity, drag or contact response: a body only moves by
            // velocity times step.
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
                body.transform.position = body.transform.position + body.velocity * step;

            SphereCollider[] colliders = Object.FindObjectsOfType<SphereCollider>();
            var now = new HashSet<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    SphereCollider a = colliders[i], b = colliders[j];
                    bool moving = a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null;
                    if (moving && Vector3.Distance(a.transform.position, b.transform.position) <= a.radius + b.radius)
                        now.Add((a, b));
                }
            }
            foreach (var pair in now.Where(pair => !touching.Contains(pair)))
                Tell("OnCollisionEnter", pair);
            // Unity also sends OnCollisionStay on each step that two bodies stay in touch; this
            // stub sends none.
            foreach (var pair in touching.Where(pair => !now.Contains(pair)))
                Tell("OnCollisionExit", pair);
            touching = now;
        }

        private static void Tell(string message, (SphereCollider a, SphereCollider b) pair)
        {
            pair.a.gameObject.SendMessage(message, new Collision(pair.b.gameObject));
            pair.b.gameObject.SendMessage(message, new Collision(pair.a.gameObject));
        }
    }
}
