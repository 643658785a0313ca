// Stand-in for the Unity engine: materials, renderers, text, animators, particles, cameras, the console.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Material : Object
    {
        public Vector2 mainTextureOffset;
        public Vector2 mainTextureScale = Vector2.one;
        public Material(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        Material shared;

        /// <summary>Reading it gives this renderer its own copy of a material another renderer in the scene holds.</summary>
        public Material material
        {
            get
            {
                // A copy is made only while another renderer shares the material, keeping its
                // name; Unity copies on the first read regardless and adds (Instance) to the name.
                if (shared != null && Engine.objects.Where(go => go.InScene).SelectMany(go => go.components)
                        .OfType<Renderer>().Any(r => r != this && r.shared == shared))
                    shared = new Material(shared.name) { mainTextureOffset = shared.mainTextureOffset, mainTextureScale = shared.mainTextureScale };
                return shared;
            }
            set => shared = value;
        }
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        List<Vector3> positions = new List<Vector3>();

        public int positionCount
        {
            get => positions.Count;
            set => positions = Enumerable.Range(0, value).Select(i => i < positions.Count ? positions[i] : Vector3.zero).ToList();
        }

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public void SetPositions(Vector3[] newPositions) => positions = newPositions.ToList();
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// A new system here is not playing, unlike Unity, which plays on awake by default.
        /// </summary>
        public bool isPlaying { get; private set; }
        public bool isStopped => !isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    /// <summary>An orthographic view 800 by 600 pixels, 60 pixels a unit, looking along its forward.</summary>
    public class Camera : Behaviour
    {
        const float Width = 800, Height = 600, PixelsPerUnit = 60;
        public Color backgroundColor;
        public float nearClipPlane = 0.3f;

        /// <summary>The enabled camera tagged "MainCamera".</summary>
        public static Camera main => Engine.Live().Where(go => go.tag == "MainCamera")
            .Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + transform.rotation *
            new Vector3((position.x - Width / 2) / PixelsPerUnit, (position.y - Height / 2) / PixelsPerUnit, position.z);

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(local.x * PixelsPerUnit / Width + 0.5f, local.y * PixelsPerUnit / Height + 0.5f, local.z);
        }

        public Ray ViewportPointToRay(Vector3 position) =>
            new Ray(ScreenToWorldPoint(new Vector3(position.x * Width, position.y * Height, nearClipPlane)), transform.forward);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        /// <summary>
        /// Only prints the ends, ignoring color and duration.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) => Console.WriteLine($"Line {start} to {end}");
    }

    public static class Gizmos
    {
        public static void DrawIcon(Vector3 center, string name, bool allowScaling) => Console.WriteLine($"Icon {name} at {center}");
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines) { }
    }
}
