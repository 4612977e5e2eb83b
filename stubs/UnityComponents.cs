// Stand-in for the engine's built-in components and services: Transform, Animation, audio,
// physics parts, Canvas, PlayerPrefs (in memory), Resources, Debug, Screen, GUI and Application.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.position + parentT.rotation * localPosition;
            set => localPosition = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
        }

        public Quaternion rotation
        {
            get => parentT == null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;

        // Setting the parent keeps the world pose.
        public Transform parent
        {
            get => parentT;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentT?.children.Remove(this);
                if (parentT == null) GameObject.roots.Remove(gameObject);
                parentT = value;
                value?.children.Add(this);
                if (value == null) GameObject.roots.Add(gameObject);
                position = p;
                rotation = r;
            }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
    }

    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }

    public class Animation : Behaviour
    {
        // The clip last played; Play() plays the default clip.
        public string clip;
        public bool Play() => Play("default");
        /// <summary>
        /// Any name is accepted and gives true here, whereas Unity's Animation.Play returns false
        /// when there is no clip of that name. IsPlaying here also stays true after the clip would
        /// have ended.
        /// </summary>
        public bool Play(string animation)
        {
            clip = animation;
            return true;
        }
        public bool IsPlaying(string animation) => clip == animation;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Play keeps isPlaying true until Stop, even without a clip; in Unity a non-looping source
        /// stops playing when its clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
        public static bool pause;
    }

    public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class CapsuleCollider : Collider { }
    public class WheelCollider : Collider { }
    public struct WheelHit { }
    public class Canvas : Behaviour { }
    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public byte[] data;
        public Texture2D(byte[] data) { this.data = data; }
    }

    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : new Color(1, 1, 1);
        public void SetColor(string name, Color value) => colors[name] = value;
    }

    public static class PlayerPrefs
    {
        static SortedDictionary<string, int> ints = new SortedDictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out var v) ? v : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
        // Host seam: what is saved.
        public static IReadOnlyDictionary<string, int> All => ints;
    }

    public static class Resources
    {
        static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        public static Object Load(string path) => prefabs.TryGetValue(path, out var p) ? p : null;

        // Host seam: registers a prefab, an asset that never wakes; its clones do.
        public static GameObject Add(string path, GameObject prefab)
        {
            prefab.asset = true;
            return prefabs[path] = prefab;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 here; Unity reports the real screen or window size.
        /// </summary>
        public static int width = 1280, height = 720;
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    // Immediate-mode drawing: there is no screen, so it draws nothing.
    public static class GUI
    {
        public static Color color = new Color(1, 1, 1);
        public static int depth;
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        // A device setting: reachable unless the host says otherwise.
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// Only logs the address here, where Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }
}
