// Stand-in for the host program, the scene designer: its container, runtime, resources,
// notices, attributes and control base classes, holding only what the control calls.
using System;
using System.Linq;
using System.Reflection;
using Common;
using Common._3dpControl;
using UnityEngine;

namespace Autofac {
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RegisterAttribute : Attribute {
        public RegisterAttribute(Type service, object key) {
            Service = service;
            Key = key;
        }

        public Type Service { get; }
        public object Key { get; }
    }

    public static class DependencyInjection {
        public static IContainer Container { get; private set; }

        /// <summary>
        /// Registers each type of the host and of the plug-in under the keys of its [Register]
        /// attributes, and the host's one runtime as IRuntime.
        /// </summary>
        public static void Load(Assembly plugin) {
            var builder = new ContainerBuilder();
            builder.RegisterType<Runtime>().AsSelf().As<IRuntime>().SingleInstance();
            foreach (var type in typeof(DependencyInjection).Assembly.GetTypes().Concat(plugin.GetTypes())) {
                foreach (var register in type.GetCustomAttributes<RegisterAttribute>()) {
                    builder.RegisterType(type).Keyed(register.Key, register.Service);
                }
            }
            Container = builder.Build();
        }
    }
}

namespace Common {
    public interface IControlInfo {
        string Thumbnail { get; }
        string Type { get; }
        Texture2D ThumbnailTexture { get; }
        string Tooltip { get; }
        string ControlName { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ControlCatalogAttribute : Attribute {
        public enum CatalogType { AudioVideo }
        public enum ControlType { AudioVideo }

        public CatalogType Type { get; set; }
        public ControlType controlType { get; set; }
    }

    public static class ResourceLoader {
        /// <summary>
        /// No art ships, so each thumbnail is a blank texture named after its key.
        /// </summary>
        public static Texture2D GetThumbnail(string name) => new Texture2D { name = name };
    }

    public enum RuntimeMode { EditMode, PlayMode }

    public interface IRuntime {
        event Action<RuntimeMode> RuntimeContextChangedEvent;
    }

    public class Runtime : IRuntime {
        public event Action<RuntimeMode> RuntimeContextChangedEvent;

        public void Switch(RuntimeMode mode) => RuntimeContextChangedEvent?.Invoke(mode);
    }

    public static class NotifyMessage {
        public static void SendWarning(string message) => Console.WriteLine($"Warning: {message}");
    }
}

namespace Common._3dpControl {
    public interface IControl {
    }

    public interface IControlFactory {
        IControl Create();
        IControl Mount(GameObject root);
    }
}

namespace UICommon._3dpControl {
    /// <summary>
    /// Base of every designer control; the engine's Awake and Start run OnAwake and OnStart.
    /// </summary>
    public class Control : MonoBehaviour, IControl {
        public bool IsInternalControl;

        protected void Awake() => OnAwake();
        protected void Start() => OnStart();
        protected virtual void OnAwake() {}
        protected virtual void OnStart() {}
        protected virtual void OnDestroy() {}
        public virtual void OnSerialize() {}
    }

    /// <summary>
    /// A skin applies its parts' skins at once, so a define refilled afterwards changes none.
    /// </summary>
    public abstract class SkinSuiteBase {
        public virtual string DefaultIdentifier { get; set; }

        public void Apply(GameObject target) => OnApply(target);

        protected abstract void OnApply(GameObject target);

        protected void RegisterAsSkin(GameObject target, SkinSuiteBase skin) => skin.Apply(target);

        protected void RegisterAsSkin(GameObject[] targets, SkinSuiteBase skin) {
            foreach (var target in targets) {
                skin.Apply(target);
            }
        }
    }
}

namespace UICommon.Editor {
    public static class GameObjectExtensions {
        public static T AddComponentAndInitialize<T>(this GameObject gameObject) where T : Component, new() {
            return gameObject.AddComponent<T>();
        }
    }
}

namespace UICommon.Serialize {
    public class DefaultValueClassAttribute : Attribute {
    }
}

namespace Inspector.UI {
    public class HideIn_InspectorAttribute : Attribute {
    }
}

namespace Tomato.Exceptions {
    public class NotFoundComponentException : Exception {
        public NotFoundComponentException(string message) : base(message) {
        }
    }
}
