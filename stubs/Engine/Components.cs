// Stand-in for the Unity engine: cameras, canvases, renderers, audio, assets, input, screen and
// application state. Nothing is drawn or played; each keeps the state the scripts set and read.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        /// <summary>
        /// The first enabled camera of the loaded scenes, or null.
        /// </summary>
        public static Camera main
        {
            get
            {
                Camera camera = Object.FindObjectOfType<Camera>();
                return camera != null && camera.enabled ? camera : null;
            }
        }

        /// <summary>
        /// An orthographic camera one world unit a pixel, centred on the screen.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = position - transform.position;
            return new Vector3(p.x + Screen.width / 2f, p.y + Screen.height / 2f, p.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = WorldToScreenPoint(position);
            return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
        }
    }

    public sealed class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }

        public Camera worldCamera { get; set; }
    }

    public class Renderer : Component
    {
        public int sortingOrder { get; set; }
    }

    public class MeshRenderer : Renderer
    {
    }

    public sealed class ParticleSystem : Component
    {
    }

    public sealed class AudioListener : Behaviour
    {
    }

    /// <summary>
    /// Plays nothing, but keeps its clip, volume, loop and playing state.
    /// </summary>
    public sealed class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public bool loop { get; set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }
    }

    /// <summary>
    /// A clip with no sound data: a blank placeholder of no length.
    /// </summary>
    public sealed class AudioClip : Object
    {
        public float length
        {
            get { return 0f; }
        }
    }

    public sealed class Sprite : Object
    {
    }

    public class TextAsset : Object
    {
        internal byte[] data;

        internal string text
        {
            get { return System.Text.Encoding.UTF8.GetString(data); }
        }

        public byte[] bytes
        {
            get { return data; }
        }
    }

    public class Texture : Object
    {
        internal int width;
        internal int height;
    }

    public enum TextureFormat
    {
        ARGB32 = 5
    }

    public sealed class Texture2D : Texture
    {
        internal TextureFormat format;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
        }

        /// <summary>
        /// Takes the size of a PNG image from its header; false for anything else.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            byte[] signature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
            if (data == null || data.Length < 24)
            {
                return false;
            }
            for (int i = 0; i < signature.Length; i++)
            {
                if (data[i] != signature[i])
                {
                    return false;
                }
            }
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }

        /// <summary>
        /// Nothing is drawn, so there is nothing to compress.
        /// </summary>
        public void Compress(bool highQuality)
        {
        }
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public static class Application
    {
        public static NetworkReachability internetReachability
        {
            get
            {
                return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable()
                    ? NetworkReachability.ReachableViaLocalAreaNetwork
                    : NetworkReachability.NotReachable;
            }
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    /// <summary>
    /// A phone screen in portrait.
    /// </summary>
    public static class Screen
    {
        public static int width
        {
            get { return 1080; }
        }

        public static int height
        {
            get { return 1920; }
        }

        public static int sleepTimeout { get; set; }
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3
    }

    public struct Touch
    {
        public TouchPhase phase { get; set; }

        public Vector2 position { get; set; }
    }

    /// <summary>
    /// The touches the host sets for the coming frames.
    /// </summary>
    public static class Input
    {
        internal static Touch[] touches = new Touch[0];

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        /// <summary>
        /// On a touch screen, the first finger's position.
        /// </summary>
        public static Vector3 mousePosition
        {
            get { return touches.Length > 0 ? (Vector3)touches[0].position : Vector3.zero; }
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Fills the public fields of a new T from the JSON object.
        /// </summary>
        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public sealed class SerializeField : Attribute
    {
    }
}
