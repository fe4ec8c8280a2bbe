// A stand-in for the Unity engine: input, time, camera, sprites, sound and assets, with only the
// members that Scripts calls. Where Unity would draw, play a sound or load an asset, it does
// nothing; a hit test finds the colliders' boxes; the input and time it reports are whatever has
// been set.
using System;
using System.Collections.Generic;
using System.Linq;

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

    /// <summary>
    /// A box of the given size (as BoxCollider2D's size) centred on its object's place in the world.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size { get; set; }

        internal bool OverlapPoint(Vector2 point)
        {
            var center = new Vector3();
            for (var t = transform; t != null; t = t.parent)
            {
                center += t.position;
            }
            return Math.Abs(point.x - center.x) <= size.x / 2 && Math.Abs(point.y - center.y) <= size.y / 2;
        }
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
        /// Hits the first active collider, in tree order, whose box holds the origin; the direction
        /// is not followed.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            return new RaycastHit2D(Object.FindObjectsOfType<Collider2D>().FirstOrDefault(c => c.OverlapPoint(origin)));
        }
    }

    public struct RaycastHit2D
    {
        internal RaycastHit2D(Collider2D collider)
        {
            this.collider = collider;
        }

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
