// A stand-in for the Unity engine: input, time, camera, sprites, sound and assets, with only the
// members that 003_Scripts calls. Where Unity would draw, play a sound, load an asset or hit-test,
// it does nothing; the input and time it reports are whatever has been set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Space,
        Escape,
        LeftArrow,
        RightArrow,
        UpArrow,
        DownArrow,
    }

    public static class Application
    {
        public static void Quit()
        {
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public void Play()
        {
        }
    }

    /// <summary>
    /// One world unit per pixel, with the screen's bottom-left corner at the camera's position.
    /// </summary>
    public class Camera : Behaviour
    {
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return new Vector3(transform.position.x + position.x, transform.position.y + position.y, position.z);
        }
    }

    public class Collider2D : Behaviour
    {
    }

    /// <summary>
    /// What is pressed this frame (Down), what is held, the axes and the mouse: set by whoever
    /// drives the stand-in, nothing by default.
    /// </summary>
    public static class Input
    {
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        public static readonly HashSet<KeyCode> KeysHeld = new HashSet<KeyCode>();
        public static readonly HashSet<int> MouseButtonsDown = new HashSet<int>();
        public static readonly HashSet<int> MouseButtonsHeld = new HashSet<int>();

        public static Vector3 mousePosition { get; set; }

        public static float GetAxis(string axisName)
        {
            return Axes.TryGetValue(axisName, out var value) ? value : 0f;
        }

        public static bool GetKey(KeyCode key)
        {
            return KeysHeld.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return KeysDown.Contains(key);
        }

        public static bool GetMouseButton(int button)
        {
            return MouseButtonsHeld.Contains(button);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return MouseButtonsDown.Contains(button);
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// There are no colliders to hit here.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            return new RaycastHit2D();
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; }
    }

    /// <summary>
    /// There are no assets: every load finds nothing.
    /// </summary>
    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            return null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return null;
        }
    }

    public static class Screen
    {
        public static int height { get; set; } = 768;
        public static int width { get; set; } = 1024;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Bounds bounds { get; set; }
        public Sprite sprite { get; set; }
    }

    public static class Time
    {
        public static float deltaTime { get; set; }
    }
}
