/*
 * Stand-in for the parts of the BDFramework UI framework that src/BDFramework does not hold:
 * managers, the [UI] window manager with its layers, windows and components built from their
 * layouts with every [TransformPath] field bound, resource loading and the coroutine tool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using UnityEngine;
using Object = UnityEngine.Object;

namespace BDFramework.Mgr
{
    public class ManagerAttribute : Attribute
    {
    }

    public class ManagerBase<T, V> where T : new() where V : ManagerAttribute
    {
        public static T Inst { get; } = new T();
    }
}

namespace BDFramework.UFlux.View.Props
{
    public class APropsBase
    {
    }
}

namespace BDFramework.ResourceMgr
{
    public static class BResources
    {
        public static T Load<T>(string path) where T : Object => Resources.Load<T>(path);
    }
}

namespace BDFramework.UFlux
{
    /// <summary>
    /// Marks a window class with its id and the path of its layout.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class UIAttribute : BDFramework.Mgr.ManagerAttribute
    {
        public readonly int Id;
        public readonly string Path;

        public UIAttribute(int id, string path)
        {
            Id = id;
            Path = path;
        }
    }

    /// <summary>
    /// Marks a component class with the path of its layout.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ComponentAttribute : Attribute
    {
        public readonly string Path;

        public ComponentAttribute(string path)
        {
            Path = path;
        }
    }

    /// <summary>
    /// Binds a field to the node, or the node's component, at this path under the window.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class TransformPathAttribute : Attribute
    {
        public readonly string Path;

        public TransformPathAttribute(string path)
        {
            Path = path;
        }
    }

    public interface IWindow
    {
    }

    public interface IComponent
    {
    }

    public class UIMsgData
    {
    }

    public class AWindow : IWindow
    {
        public Transform Transform { get; }

        public AWindow(string path)
        {
            Transform = UFluxUtils.Create(path, this);
        }

        public virtual void Init()
        {
        }

        public virtual void Destroy()
        {
            Object.Destroy(Transform.gameObject);
        }
    }

    public class ATComponent<T> : IComponent
    {
        public Transform Transform { get; }

        public ATComponent()
        {
            Transform = UFluxUtils.Create(GetType().GetCustomAttribute<ComponentAttribute>().Path, this);
        }

        public virtual void Destroy()
        {
            Object.Destroy(Transform.gameObject);
        }
    }

    public static class UFluxUtils
    {
        public static T Load<T>(string path) where T : Object => Resources.Load<T>(path);

        public static RectTransform rectTransform(this Component component) => component.transform as RectTransform;

        /// <summary>
        /// Makes a copy of the layout at this path, named like it, and binds the owner's
        /// [TransformPath] fields, private ones and those of its base classes included.
        /// </summary>
        internal static Transform Create(string path, object owner)
        {
            var layout = Load<GameObject>(path);
            var root = Object.Instantiate(layout).transform;
            root.name = layout.name;
            for (var type = owner.GetType(); type != null; type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var bind = field.GetCustomAttribute<TransformPathAttribute>();
                    if (bind != null)
                    {
                        field.SetValue(owner, Resources.Bind(root.Find(bind.Path), field.FieldType));
                    }
                }
            }
            return root;
        }
    }

    /// <summary>
    /// Loads, shows, hides and unloads the [UI] windows of the loaded assemblies by id. Shown
    /// windows sit under their layer's node of the UI root.
    /// </summary>
    public class UIManager : BDFramework.Mgr.ManagerBase<UIManager, UIAttribute>
    {
        readonly Dictionary<int, AWindow> windows = new Dictionary<int, AWindow>();
        Dictionary<int, (Type type, string path)> views;

        public Transform Root { get; } = new GameObject("UIRoot").transform;

        public UIManager()
        {
            foreach (var layer in Enum.GetNames(typeof(UILayer)))
            {
                new GameObject(layer).transform.SetParent(Root);
            }
        }

        public IWindow GetWindow(int id)
        {
            return windows.TryGetValue(id, out var window) ? window : null;
        }

        public void LoadWindow(Enum id)
        {
            if (views == null)
            {
                views = AssemblyLoadContext.GetLoadContext(typeof(UIManager).Assembly).Assemblies
                    .SelectMany(a => a.GetTypes())
                    .Select(t => (type: t, ui: t.GetCustomAttribute<UIAttribute>()))
                    .Where(v => v.ui != null)
                    .ToDictionary(v => v.ui.Id, v => (v.type, v.ui.Path));
            }
            var view = views[Convert.ToInt32(id)];
            var window = (AWindow)Activator.CreateInstance(view.type, view.path);
            window.Transform.gameObject.SetActive(false);
            windows[Convert.ToInt32(id)] = window;
            window.Init();
        }

        public void ShowWindow(Enum id, UIMsgData msg, bool resetMask, UILayer layer)
        {
            var root = windows[Convert.ToInt32(id)].Transform;
            root.SetParent(Root.Find(layer.ToString()));
            root.gameObject.SetActive(true);
        }

        public void CloseWindow(Enum id)
        {
            windows[Convert.ToInt32(id)].Transform.gameObject.SetActive(false);
        }

        public void UnLoadWindow(Enum id)
        {
            windows[Convert.ToInt32(id)].Destroy();
            windows.Remove(Convert.ToInt32(id));
        }
    }
}

/// <summary>
/// Runs coroutines for code that has no MonoBehaviour of its own.
/// </summary>
public static class IEnumeratorTool
{
    public static void StartCoroutine(IEnumerator routine)
    {
        EngineLoop.StartCoroutine(routine);
    }
}
