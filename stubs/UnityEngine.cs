// Stand-in for the Unity engine, holding only what the control and the host's stand-ins call.
// Adding a component runs its Awake at once; SendMessage runs a message such as Start on every
// component of an object, and Destroy runs OnDestroy, as the engine does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class GameObject {
        private readonly List<Component> _components = new List<Component>();
        public string name;

        public GameObject(string name = null) {
            this.name = name;
        }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new() {
            var component = new T { gameObject = this };
            _components.Add(component);
            Send(component, "Awake");
            return component;
        }

        public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();

        public void SendMessage(string methodName) {
            foreach (var component in _components.ToArray()) {
                Send(component, methodName);
            }
        }

        public static void Destroy(GameObject obj) => obj.SendMessage("OnDestroy");

        private static void Send(Component component, string methodName) {
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            component.GetType().GetMethod(methodName, flags)?.Invoke(component, null);
        }
    }

    public class Component {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component {
    }

    public class RectTransform : Component {
    }

    public class Canvas : Component {
    }

    public class Texture2D {
        public string name;
    }

    public static class Debug {
        public static void Log(object message) => Console.WriteLine(message);
    }
}

namespace UnityEngine.Events {
    public delegate void UnityAction<T0>(T0 arg0);
}
