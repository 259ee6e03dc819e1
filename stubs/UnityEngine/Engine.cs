// Stand-in for the rest of Unity (UnityEngine) that the game's scripts use: values, time, input,
// screen, application, resources, logging, and plain assets and components. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    // A rotation kept as its Euler angles.
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity => new Quaternion();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public enum HumanBodyBones { Hips, Head }
    public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, OSXPlayer, Android }

    public enum SystemLanguage
    {
        Arabic, Chinese, ChineseSimplified, ChineseTraditional, Dutch, English, French, Italian, Korean, Portuguese, Russian, Turkish, Unknown
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => min < max ? random.Next(min, max) : min;
        /// <summary>
        /// Never returns max, since NextDouble is below 1, whereas Unity's float Range can return
        /// max itself.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        public static float time => (float)Host.now;
        /// <summary>
        /// Every frame lasts exactly 0.02 s here; in Unity deltaTime changes from frame to frame.
        /// </summary>
        public static float deltaTime => Host.step;
    }

    public static class Input
    {
        /// <summary>
        /// Any string is accepted and compared with the pressed key's name; Unity throws an
        /// ArgumentException for a key name it does not know.
        /// </summary>
        public static bool GetKeyDown(string name) => Host.key == name;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Application
    {
        public static RuntimePlatform platform =>
            OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

        public static SystemLanguage systemLanguage =>
            Enum.TryParse(CultureInfo.CurrentUICulture.EnglishName.Split(" (")[0], out SystemLanguage l) ? l : SystemLanguage.Unknown;

        // Settable so that the host (or a test) can keep the saves elsewhere.
        public static string persistentDataPath { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "unity-player");
    }

    public static class Resources
    {
        public static Object Load(string path) => Host.prefabs.TryGetValue(path, out var p) ? p : null;
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }
    public class Font : Object { }

    public class Material : Object
    {
        // Nothing is drawn.
        public void SetTexture(string name, Texture value) { }
    }

    // Blend shapes by name; the host gives the names.
    public class Mesh : Object
    {
        readonly string[] shapes;
        /// <summary>
        /// Unity's Mesh has no constructor taking blend shape names; here the names are given once
        /// and cannot change afterwards.
        /// </summary>
        public Mesh(params string[] blendShapes) { shapes = blendShapes; }
        public int blendShapeCount => shapes.Length;
        public string GetBlendShapeName(int index) => shapes[index];
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        readonly Dictionary<int, float> weights = new Dictionary<int, float>();
        public float GetBlendShapeWeight(int index) => weights.TryGetValue(index, out var w) ? w : 0;
        public void SetBlendShapeWeight(int index, float value) => weights[index] = value;
    }

    public class Animator : Behaviour
    {
        // Nothing is animated.
        public void SetBool(string name, bool value) { }
        public void Play(string stateName) { }

        // The child named after the bone, else the animator's own transform.
        public Transform GetBoneTransform(HumanBodyBones bone) =>
            (gameObject.transform.children.Find(c => c.name == bone.ToString()) ?? transform);
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public void Play() { }
    }

    public class Canvas : Behaviour { }
}
