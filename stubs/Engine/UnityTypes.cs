// Stand-in for UnityEngine's values, assets and services that the project calls: vectors and
// colours, Time, Debug, Application, Resources, Texture2D (real PNG and JPG through StbImageSharp
// and StbImageWriteSharp), audio, Camera, and WWW (a real HTTP POST). It is not Unity; there is no
// renderer and no sound device behind it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1, 1, 1); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 Scale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        internal static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
        }

        public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public struct Vector4
    {
        public float x, y, z, w;

        public Vector4(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion identity
        {
            get { return new Quaternion { w = 1 }; }
        }
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c)
        {
            return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public static bool operator ==(Rect a, Rect b)
        {
            return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height;
        }

        public static bool operator !=(Rect a, Rect b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Rect && this == (Rect)other;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(x, y, width, height);
        }
    }

    public enum SendMessageOptions
    {
        DontRequireReceiver = 1,
    }

    /// <summary>Unity's numbers, which Global_Variable.Mach sends.</summary>
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, so in this stub AddComponent brings in no required component, while
        /// Unity adds one.
        /// </summary>
        public RequireComponent(Type type)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        /// <summary>From min up to, not including, max.</summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed at 1280 by 720 unless a host sets them, whereas Unity reports the real
        /// window size.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    /// <summary>The platform and folders of the program; a host or a test may set them.</summary>
    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        /// <summary>
        /// In this stub these paths point into the program's folder, while Unity's
        /// persistentDataPath is a per-user data folder chosen by the platform.
        /// </summary>
        public static string persistentDataPath = AppContext.BaseDirectory + "PersistentData";
        public static string streamingAssetsPath = AppContext.BaseDirectory + "StreamingAssets";
    }

    public static class SystemInfo
    {
        /// <summary>Stable on one machine: a hash of its name and user.</summary>
        public static string deviceUniqueIdentifier
        {
            get { return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant(); }
        }
    }

    /// <summary>
    /// Loads what the host's part put into the table with Add (the editor's prefabs and assets),
    /// else a file under Resources/ in the program's folder: .png and .jpg give a Texture2D, .wav
    /// an AudioClip. A loaded asset is named after the last part of its path.
    /// </summary>
    public static class Resources
    {
        internal static Dictionary<string, Object> table = new Dictionary<string, Object>();

        /// <summary>Puts an asset at a path; a GameObject put there leaves the scene.</summary>
        public static void Add(string path, Object asset)
        {
            table[path] = asset;
            GameObject go = asset as GameObject;
            if (go != null)
            {
                go.transform.Attach(null);
                EngineHost.roots.Remove(go);
                go.sceneRoot = false;
                EngineHost.Refresh(go);
            }
        }

        public static Object Load(string path)
        {
            Object asset;
            table.TryGetValue(path, out asset);
            string file = AppContext.BaseDirectory + "Resources/" + path;
            if (asset == null && File.Exists(file + ".wav"))
                asset = AudioClip.FromWav(File.ReadAllBytes(file + ".wav"));
            foreach (string ext in new string[] { ".png", ".jpg" })
            {
                Texture2D t = new Texture2D(1, 1);
                if (asset == null && File.Exists(file + ext) && t.LoadImage(File.ReadAllBytes(file + ext)))
                    asset = t;
            }
            if (asset != null)
                asset.name = path.Substring(path.LastIndexOf('/') + 1);
            return asset;
        }

        public static T Load<T>(string path) where T : Object
        {
            Object asset = Load(path);
            if (asset is GameObject && typeof(Component).IsAssignableFrom(typeof(T)))
                return ((GameObject)asset).GetComponent<T>();
            return asset as T;
        }
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        byte[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 4];
        }

        /// <summary>Decodes PNG or JPG data into the texture; false when it cannot.</summary>
        public bool LoadImage(byte[] data)
        {
            try
            {
                StbImageSharp.ImageResult image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
                width = image.Width;
                height = image.Height;
                pixels = image.Data;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public byte[] EncodeToPNG()
        {
            MemoryStream stream = new MemoryStream();
            new StbImageWriteSharp.ImageWriter().WritePng(pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
            return stream.ToArray();
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }

        /// <summary>The length comes from the header: the data chunk's size over the byte rate.</summary>
        internal static AudioClip FromWav(byte[] wav)
        {
            int byteRate = 0;
            for (int pos = 12; pos + 8 <= wav.Length; pos += 8 + BitConverter.ToInt32(wav, pos + 4))
            {
                string chunk = Encoding.ASCII.GetString(wav, pos, 4);
                if (chunk == "fmt ")
                    byteRate = BitConverter.ToInt32(wav, pos + 16);
                else if (chunk == "data" && byteRate > 0)
                    return new AudioClip { length = (float)BitConverter.ToInt32(wav, pos + 4) / byteRate };
            }
            return null;
        }
    }

    /// <summary>There is no sound device: Play only marks the source as playing.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool isPlaying;

        public void Play()
        {
            // In this stub isPlaying stays true because no clip time passes, whereas Unity's turns
            // false when a clip that does not loop has ended.
            isPlaying = true;
        }
    }

    /// <summary>
    /// An orthographic camera looking down +z, with no rotation. The replacement shader is kept
    /// where a test can read it; nothing is rendered.
    /// </summary>
    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 5f;
        public Shader replacementShader;
        public string replacementTag;

        /// <summary>The first enabled camera of an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject root in EngineHost.roots)
                {
                    foreach (Camera c in root.GetComponentsInChildren<Camera>())
                    {
                        if (c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera")
                            return c;
                    }
                }
                return null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float pixelWidth = rect.width * Screen.width;
            float pixelHeight = rect.height * Screen.height;
            Vector3 d = position - transform.position;
            float x = rect.x * Screen.width + (0.5f + d.x * pixelHeight / (2 * orthographicSize * pixelWidth)) * pixelWidth;
            float y = rect.y * Screen.height + (0.5f + d.y / (2 * orthographicSize)) * pixelHeight;
            return new Vector3(x, y, d.z);
        }

        public void SetReplacementShader(Shader shader, string replacementTag)
        {
            replacementShader = shader;
            this.replacementTag = replacementTag;
        }
    }

    public class Shader : Object
    {
    }

    public class Material : Object
    {
        public int renderQueue;
    }

    public class Mesh : Object
    {
    }

    public class AnimationClip : Object
    {
    }

    public class MeshFilter : Component
    {
        /// <summary>
        /// In this stub mesh is a plain field, so reading it gives the shared mesh, whereas Unity's
        /// mesh property makes and returns the filter's own copy.
        /// </summary>
        public Mesh mesh;
    }

    /// <summary>material gives the renderer its own copy of the shared material on first use.</summary>
    public class Renderer : Component
    {
        public Material sharedMaterial = new Material();
        Material instance;

        public Material material
        {
            get
            {
                if (instance == null)
                    sharedMaterial = instance = new Material { renderQueue = sharedMaterial.renderQueue };
                return instance;
            }
        }
    }

    public class ParticleSystem : Component
    {
    }

    public class WWWForm
    {
        internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public void AddField(string fieldName, int value)
        {
            AddField(fieldName, value.ToString());
        }
    }

    /// <summary>Posts the form for real; a coroutine that yields it waits until the reply is in.</summary>
    public class WWW : CustomYieldInstruction
    {
        static HttpClient client = new HttpClient();
        Task request;

        public string text = string.Empty;
        public string error;

        public WWW(string url, WWWForm form)
        {
            request = Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage reply = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                    text = await reply.Content.ReadAsStringAsync();
                    if (!reply.IsSuccessStatusCode)
                        error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
            });
        }

        public override bool keepWaiting
        {
            get { return !request.IsCompleted; }
        }
    }
}
