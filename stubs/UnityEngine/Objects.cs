// Stand-in for the engine (UnityEngine): its objects, components and scripts, with only what the
// game's scripts and the example host call. There is no engine here; this is not the engine's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        // A script of that type among the loaded scene's objects, or null.
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject gameObject in GameObject.scene)
            {
                foreach (Component component in gameObject.components)
                {
                    if (type.IsInstanceOfType(component)) return component;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }
    }

    public class MonoBehaviour : Component
    {
        List<IEnumerator> routines = new List<IEnumerator>();

        public static void print(object message)
        {
            Debug.Log(message);
        }

        // Runs the routine to its first yield now; ResumeCoroutines goes on with it.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add(routine);
        }

        // The engine's side: resumes each running routine once, after Update.
        public void ResumeCoroutines()
        {
            foreach (IEnumerator routine in routines.ToArray())
            {
                if (!routine.MoveNext()) routines.Remove(routine);
            }
        }
    }

    public class GameObject : Object
    {
        // The engine's side: the loaded scene's objects, in the order they were made.
        public static List<GameObject> scene = new List<GameObject>();
        public List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            if (component is Transform) transform = component as Transform;
            else components.Add(component);
            return component;
        }

        // Calls the method of that name, whatever its access, on each of this object's scripts.
        // An exception in a script is logged and the rest go on, as in the engine.
        public void SendMessage(string methodName)
        {
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(methodName,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (method == null) continue;
                try
                {
                    method.Invoke(component, null);
                }
                catch (TargetInvocationException e)
                {
                    Debug.Log(e.InnerException);
                }
            }
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 position;
        public Quaternion rotation = new Quaternion(0f, 0f, 0f, 1f);
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        // Nothing here moves a parent, so an object's local rotation is its rotation.
        public Quaternion localRotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }

    public class RectTransform : Transform
    {
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    public struct Rect
    {
        public float width;
        public float height;
    }

    public class Canvas : Component
    {
        public Rect pixelRect
        {
            get { return new Rect { width = Screen.width, height = Screen.height }; }
        }
    }

    // No renderer here: a screen point maps onto the plane at its depth in front of the camera,
    // one pixel a hundredth of a unit, the screen's centre on the camera's axis.
    public class Camera : Component
    {
        const float unitsPerPixel = 0.01f;

        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            Quaternion rotation = transform.rotation;
            return transform.position
                + rotation * new Vector3((point.x - Screen.width / 2f) * unitsPerPixel, (point.y - Screen.height / 2f) * unitsPerPixel, point.z);
        }
    }
}
