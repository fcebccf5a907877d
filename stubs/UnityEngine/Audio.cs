// Stand-in for the Unity engine: audio state, WWW requests, Android calls and the screenshot.
// Sound is not played; an AudioSource keeps its state. WWW reads file:// URLs, answers the
// addresses that a stand-in serves in process, and sends any other URL out through HttpClient.
// Android intents and the shutter sound are printed as one line each through PlayerLoop.Device.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }
        public bool isReadyToPlay { get { return true; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }

        // The length of an MP3 file, from the headers of its frames.
        internal static AudioClip FromMp3(string name, byte[] data)
        {
            int[] bitrates = { 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320 };
            int[] rates = { 44100, 48000, 32000 };
            int i = 0;
            if (data.Length > 10 && data[0] == 'I' && data[1] == 'D' && data[2] == '3')
                i = 10 + (data[6] << 21 | data[7] << 14 | data[8] << 7 | data[9]);
            double seconds = 0;
            while (i + 4 <= data.Length)
            {
                int bitrate = data[i + 2] >> 4, rate = data[i + 2] >> 2 & 3;
                if (data[i] != 0xFF || (data[i + 1] & 0xFE) != 0xFA || bitrate == 0 || bitrate == 15 || rate == 3)
                {
                    i++;
                    continue;
                }
                seconds += 1152.0 / rates[rate];
                i += 144 * bitrates[bitrate] * 1000 / rates[rate] + (data[i + 2] >> 1 & 1);
            }
            return new AudioClip { name = name, length = (float)seconds };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool mute;
        public AudioClip lastOneShot;

        /// <summary>
        /// Nothing plays in this stub, so isPlaying stays true after Play until Stop or Pause; in
        /// Unity it turns false when the clip ends.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip oneShot) { lastOneShot = oneShot; }
    }

    public class WWW : YieldInstruction
    {
        static readonly Dictionary<string, Func<byte[], string>> served = new Dictionary<string, Func<byte[], string>>();
        static readonly HttpClient client = new HttpClient();
        readonly string url;
        readonly Task<byte[]> request;

        public WWW(string url, byte[] postData = null, Dictionary<string, string> headers = null)
        {
            this.url = url;
            if (url.StartsWith("file://"))
                request = Task.FromResult(File.ReadAllBytes(url.Substring(7)));
            else if (served.TryGetValue(url, out Func<byte[], string> answer))
                request = Task.FromResult(System.Text.Encoding.UTF8.GetBytes(answer(postData)));
            else if (postData == null)
                request = client.GetByteArrayAsync(url);
            else
            {
                HttpContent content = new ByteArrayContent(postData);
                foreach (var h in headers ?? new Dictionary<string, string>())
                    content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                request = client.PostAsync(url, content).ContinueWith(t => t.Result.Content.ReadAsByteArrayAsync().Result);
            }
        }

        /// <summary>Answers requests to this address in process (a stand-in's own server).</summary>
        public static void Serve(string url, Func<byte[], string> answer)
        {
            served[url] = answer;
        }

        internal override bool KeepWaiting { get { return !isDone; } }

        public bool isDone { get { return request.IsCompleted; } }
        public string error { get { return request.IsFaulted ? request.Exception.GetBaseException().Message : null; } }
        public byte[] bytes { get { return request.Result; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

        /// <summary>
        /// In this stub the clip holds only a length, summed from MP3 frame headers whatever the
        /// file contains, and threeD is ignored; Unity decodes the audio itself.
        /// </summary>
        public AudioClip GetAudioClip(bool threeD)
        {
            return AudioClip.FromMp3(Path.GetFileNameWithoutExtension(url), bytes);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed, settable numbers in this stub; Unity's Screen.width and height are read-only and
        /// give the real window size.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public static class ScreenCapture
    {
        // Writes a blank PNG of the screen size at the end of the frame.
        public static void CaptureScreenshot(string filename)
        {
            // Unity grabs the rendered frame; this stub writes an all-black PNG into
            // persistentDataPath.
            PlayerLoop.endOfFrame.Add(() => File.WriteAllBytes(Path.Combine(Application.persistentDataPath, filename), BlankPng(Screen.width, Screen.height)));
        }

        static byte[] BlankPng(int width, int height)
        {
            byte[] raw = new byte[(width * 3 + 1) * height];
            MemoryStream packed = new MemoryStream();
            using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Fastest, true))
                z.Write(raw, 0, raw.Length);
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", BigEndian(width).Concat(BigEndian(height)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray());
            Chunk(png, "IDAT", packed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static byte[] BigEndian(int value)
        {
            return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            s.Write(BigEndian(data.Length));
            s.Write(body);
            s.Write(BigEndian((int)~crc));
        }
    }

    public class AndroidJavaObject
    {
        static readonly Dictionary<string, object> constants = new Dictionary<string, object>
        {
            { "android.content.Intent.ACTION_VIEW", "android.intent.action.VIEW" },
            { "android.content.Intent.ACTION_SEND", "android.intent.action.SEND" },
            { "android.content.Intent.EXTRA_STREAM", "android.intent.extra.STREAM" },
            { "android.content.Intent.EXTRA_TEXT", "android.intent.extra.TEXT" },
            { "android.content.Intent.ACTION_MEDIA_SCANNER_SCAN_FILE", "android.intent.action.MEDIA_SCANNER_SCAN_FILE" },
            { "android.media.MediaActionSound.SHUTTER_CLICK", 0 },
            { "com.unity3d.player.UnityPlayer.currentActivity", new AndroidJavaObject("android.app.Activity") }
        };

        readonly string className;
        readonly Dictionary<string, object> fields = new Dictionary<string, object>();
        readonly List<string> extras = new List<string>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            if (args.Length > 0)
                fields["action"] = args[0];
        }

        public T GetStatic<T>(string fieldName)
        {
            // Only the names listed in constants resolve here, and any other field throws
            // KeyNotFoundException; Unity reads the real Java static field.
            return (T)constants[className + "." + fieldName];
        }

        public T CallStatic<T>(string methodName, params object[] args) where T : AndroidJavaObject
        {
            AndroidJavaObject result = new AndroidJavaObject(className == "android.net.Uri" ? className : "android.content.Intent");
            if (methodName == "parse")
                result.fields["uri"] = args[0];
            else
            {
                result.fields["action"] = "android.intent.action.CHOOSER";
                result.fields["title"] = args[1];
                result.fields["intent"] = args[0];
            }
            return (T)result;
        }

        public T Call<T>(string methodName, params object[] args) where T : AndroidJavaObject
        {
            // No Java runs in this stub: putExtra is recorded as key=value, and any other method
            // stores its first argument under its name without the first three letters,
            // lowercased, so setType stores it under type.
            if (methodName == "putExtra")
                extras.Add(args[0] + "=" + args[1]);
            else
                fields[methodName.Substring(3).ToLowerInvariant()] = args[0];
            return (T)this;
        }

        public void Call(string methodName, params object[] args)
        {
            PlayerLoop.Device(className + "." + methodName + " " + string.Join(" ", args));
        }

        public override string ToString()
        {
            IEnumerable<string> parts = fields.Select(f => f.Key + "=" + f.Value).Concat(extras.Select(e => "extra " + e));
            return className == "android.net.Uri" ? (string)fields["uri"] : "{" + string.Join(", ", parts) + "}";
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
