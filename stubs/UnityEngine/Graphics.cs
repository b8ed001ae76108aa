// Stand-in for the Unity engine's sprites, cameras, 2D colliders and resources: a sprite is an image
// file's name and size, and a tap hits the box of an enabled collider.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public float pixelsPerUnit { get; } = 100;
        internal int width;
        internal int height;

        public Bounds bounds
        {
            get { return new Bounds { size = new Vector3(width / pixelsPerUnit, height / pixelsPerUnit, 0) }; }
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;

        public Bounds bounds
        {
            get
            {
                Vector3 size = sprite.bounds.size;
                Vector3 scale = transform.localScale;
                return new Bounds { size = new Vector3(size.x * scale.x, size.y * scale.y, size.z * scale.z) };
            }
        }
    }

    /// <summary>
    /// An orthographic camera over a 1080 x 1920 screen, 100 pixels a unit.
    /// </summary>
    public class Camera : Behaviour
    {
        const float pixelsPerUnit = 100;
        static readonly Vector3 centre = new Vector3(540, 960, 0);

        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (position.x - centre.x) / pixelsPerUnit, eye.y + (position.y - centre.y) / pixelsPerUnit, eye.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3(centre.x + (position.x - eye.x) * pixelsPerUnit, centre.y + (position.y - eye.y) * pixelsPerUnit, position.z - eye.z);
        }
    }

    public class BoxCollider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Holds(Vector2 point)
        {
            Vector3 centre = transform.position;
            Vector3 scale = transform.localScale;
            return Math.Abs(point.x - centre.x) <= Math.Abs(size.x * scale.x) / 2 && Math.Abs(point.y - centre.y) <= Math.Abs(size.y * scale.y) / 2;
        }
    }

    public struct RaycastHit2D
    {
        public BoxCollider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>
        /// With no direction: the first enabled collider on an active object whose box holds the point.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            return new RaycastHit2D { collider = Object.FindObjectsOfType<BoxCollider2D>().FirstOrDefault(c => c.enabled && c.Holds(origin)) };
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Sprite[]> loaded = new Dictionary<string, Sprite[]>();

        /// <summary>
        /// The game's Resources folder, copied beside the build.
        /// </summary>
        static readonly string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>
        /// A sprite for each PNG image in Resources/path, in name order.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            if (!loaded.TryGetValue(path, out Sprite[] sprites))
            {
                string folder = Path.Combine(root, path);
                string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.png") : new string[0];
                sprites = files.OrderBy(f => f, StringComparer.Ordinal).Select(ReadSprite).ToArray();
                loaded[path] = sprites;
            }
            return sprites.OfType<T>().ToArray();
        }

        static Sprite ReadSprite(string file)
        {
            // A PNG's header chunk holds its width and height, big-endian, from byte 16.
            byte[] head = new byte[24];
            using (FileStream stream = File.OpenRead(file))
            {
                stream.ReadExactly(head, 0, head.Length);
            }
            return new Sprite
            {
                name = Path.GetFileNameWithoutExtension(file),
                width = System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(head.AsSpan(16)),
                height = System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(head.AsSpan(20))
            };
        }
    }
}
