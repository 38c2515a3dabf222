// Stand-in for the engine (UnityEngine): input, time, logging, the application, JSON and scene
// loading, with only what the game's scripts and the example host call. There is no engine here;
// this is not the engine's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum KeyCode
    {
        A, B, D, E, F, G, H, I, J, M, N, O, Q, R, S, T, U, V, W, Y,
        Escape, Backspace, Mouse0, Mouse1
    }

    public static class Input
    {
        // The engine's side: the input of the current step, set by the host.
        public static HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        public static float scrollWheel;
        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return pressed.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            if (axisName == "Mouse ScrollWheel") return scrollWheel;
            throw new ArgumentException("Input axis " + axisName + " is not set up");
        }
    }

    public static class Time
    {
        // Every step is one fixed step.
        public static float deltaTime
        {
            get { return 0.02f; }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        // Where the game keeps its files: the folder the host runs in, unless set otherwise.
        public static string persistentDataPath = Directory.GetCurrentDirectory();
        public static bool quitRequested;

        public static void Quit()
        {
            quitRequested = true;
        }
    }

    public static class JsonUtility
    {
        static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The engine's side: the scene asked for, which the host loads after the step.
        public static string requested;

        public static void LoadScene(string sceneName)
        {
            requested = sceneName;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}
