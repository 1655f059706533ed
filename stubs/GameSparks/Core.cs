// Stand-in for the GameSparks SDK core (GameSparks.Core): GS, GSData/GSObject/GSRequestData, typed requests and responses, HMAC util.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using GameSparks.Platforms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameSparks.Core
{
    public class GSData
    {
        internal readonly JObject obj;

        public GSData() { obj = new JObject(); }
        public GSData(JObject data) { obj = data ?? new JObject(); }

        public string JSON { get { return obj.ToString(Formatting.None); } }

        JValue Value(string key) { return obj[key] as JValue; }

        public string GetString(string key)
        {
            JValue v = Value(key);
            if (v == null || v.Value == null) return null;
            return v.Value is string s ? s : Convert.ToString(v.Value, CultureInfo.InvariantCulture);
        }
        public double? GetDouble(string key) { JValue v = Value(key); return v != null && (v.Type == JTokenType.Integer || v.Type == JTokenType.Float) ? (double?)(double)v : null; }
        public long? GetLong(string key) { double? d = GetDouble(key); return d.HasValue ? (long?)(long)d.Value : null; }
        public int? GetInt(string key) { double? d = GetDouble(key); return d.HasValue ? (int?)(int)d.Value : null; }
        public float? GetFloat(string key) { double? d = GetDouble(key); return d.HasValue ? (float?)(float)d.Value : null; }
        public bool? GetBoolean(string key) { JValue v = Value(key); return v != null && v.Type == JTokenType.Boolean ? (bool?)(bool)v : null; }
        public GSData GetGSData(string key) { return obj[key] is JObject o ? new GSData(o) : null; }

        public List<GSData> GetGSDataList(string key)
        {
            if (!(obj[key] is JArray a)) return null;
            List<GSData> list = new List<GSData>();
            foreach (JToken t in a) if (t is JObject o) list.Add(new GSData(o));
            return list;
        }
    }

    public class GSObject : GSData
    {
        public GSObject(JObject data) : base(data) { }
    }

    public class GSRequestData : GSData
    {
        public GSRequestData AddString(string key, string value) { obj[key] = value; return this; }
        public GSRequestData AddNumber(string key, long value) { obj[key] = value; return this; }
        public GSRequestData AddNumber(string key, double value) { obj[key] = value; return this; }
    }

    public class GSTypedResponse
    {
        protected GSData response;
        public GSTypedResponse(GSData response) { this.response = response ?? new GSData(); }
        public bool HasErrors { get { return response.GetGSData("error") != null; } }
        public GSData ScriptData { get { return response.GetGSData("scriptData"); } }
    }

    public abstract class GSTypedRequest<TRequest, TResponse> where TResponse : GSTypedResponse
    {
        protected GSRequestData request = new GSRequestData();

        protected GSTypedRequest(string requestType) { request.AddString("@class", "." + requestType); }

        protected abstract GSTypedResponse BuildResponse(GSObject response);

        public void Send(Action<TResponse> callback)
        {
            GS.Send(request, answer => { TResponse r = (TResponse)BuildResponse(new GSObject(answer)); if (callback != null) callback(r); });
        }
    }

    public interface IGameSparksTimer
    {
        void Initialize(int interval, Action callback);
        void Stop();
    }

    public enum GameSparksWebSocketState { Connecting, Open, Closing, Closed }

    public interface IGameSparksWebSocket
    {
        void Initialize(string url, Action<string> messageReceived, Action closed, Action opened, Action<string> error);
        void Open();
        void Send(string message);
        void Close();
    }

    public static class GameSparksUtil
    {
        public static string MakeHmac(string stringToHmac, string secret)
        {
            using (HMACSHA256 h = new HMACSHA256(Encoding.UTF8.GetBytes(secret ?? "")))
                return Convert.ToBase64String(h.ComputeHash(Encoding.UTF8.GetBytes(stringToHmac ?? "")));
        }
    }

    // The client side of the SDK: one connection through the platform's socket, requests matched to answers by requestId.
    public static class GS
    {
        public static Action<bool> GameSparksAvailable;
        public static bool Available { get; private set; }

        static PlatformBase platform;
        static IGameSparksWebSocket socket;
        static IGameSparksTimer keepAlive;
        static int nextId;
        static readonly Dictionary<string, Action<JObject>> pending = new Dictionary<string, Action<JObject>>();
        static readonly List<JObject> queued = new List<JObject>();

        static GS() { UnityEngine.Engine.Resetting += Clear; }

        static void Clear()
        {
            GameSparksAvailable = null;
            Available = false;
            platform = null; socket = null; keepAlive = null; Timers.Current = null;
            pending.Clear(); queued.Clear();
            Api.Messages.SessionTerminatedMessage.Listener = null;
            GameSparksSettings.Restore();
        }

        public static void Initialise(PlatformBase p)
        {
            Shutdown(true);
            platform = p;
            IGameSparksWebSocket mine = null;
            mine = socket = p.GetSocket(GameSparksSettings.ServiceUrl, OnMessage, () => { if (socket == mine) { socket = null; SetAvailable(false); } }, null, e => UnityEngine.Debug.Log("GameSparks socket error: " + e));
            socket.Open();
            keepAlive = p.GetTimer();
            keepAlive.Initialize(30000, () => { if (Available) socket.Send(" "); });
        }

        internal static void Shutdown(bool notify)
        {
            if (keepAlive != null) keepAlive.Stop();
            IGameSparksWebSocket s = socket;
            socket = null; keepAlive = null;
            if (s != null) s.Close();
            if (notify) SetAvailable(false); else Available = false;
        }

        static void SetAvailable(bool value)
        {
            if (Available == value) return;
            Available = value;
            if (GameSparksAvailable != null) GameSparksAvailable(value);
        }

        internal static void Send(GSRequestData request, Action<JObject> onAnswer)
        {
            JObject msg = (JObject)request.obj.DeepClone();
            string id = (++nextId).ToString(CultureInfo.InvariantCulture);
            msg["requestId"] = id;
            // An entry stays here until an answer with its requestId arrives, and the stub sets no
            // time limit; the SDK answers a request left unanswered too long with a timeout error.
            pending[id] = onAnswer;
            if (Available) socket.Send(msg.ToString(Formatting.None)); else queued.Add(msg);
        }

        static void OnMessage(string text)
        {
            JObject msg = JObject.Parse(text);
            string cls = (string)msg["@class"];
            if (cls == ".AuthenticatedConnectResponse")
            {
                if (msg["nonce"] != null)
                {
                    // The stub always reports the OS as Android, whatever platform it runs on; the
                    // SDK reports the device it runs on.
                    JObject answer = new JObject { ["@class"] = ".AuthenticatedConnectRequest", ["hmac"] = platform.MakeHmac((string)msg["nonce"], GameSparksSettings.ApiSecret), ["os"] = "Android" };
                    socket.Send(answer.ToString(Formatting.None));
                }
                else if (msg["sessionId"] != null)
                {
                    SetAvailable(true);
                    foreach (JObject q in queued) socket.Send(q.ToString(Formatting.None));
                    queued.Clear();
                }
                else UnityEngine.Debug.Log("GameSparks connection refused: " + msg["error"]);
                return;
            }
            if (cls == ".SessionTerminatedMessage")
            {
                if (Api.Messages.SessionTerminatedMessage.Listener != null)
                    Api.Messages.SessionTerminatedMessage.Listener(new Api.Messages.SessionTerminatedMessage(new GSData(msg)));
                return;
            }
            string id = (string)msg["requestId"];
            if (id == null || !pending.TryGetValue(id, out Action<JObject> callback)) return;
            pending.Remove(id);
            callback(msg);
        }
    }
}

public class GameSparksSettings
{
    public static string ApiKey;
    public static string ApiSecret;
    public static bool PreviewBuild;
    public static string ServiceUrl { get { return "wss://" + ApiKey + (PreviewBuild ? ".preview" : ".live") + ".backend.local/ws/device"; } }

    static GameSparksSettings() { Restore(); }

    /// <summary>
    /// The key, the secret and the preview flag are fixed placeholders here, put back on every
    /// engine reset; the SDK reads them from a settings asset in the project.
    /// </summary>
    internal static void Restore()
    {
        ApiKey = "placeholder-key";
        ApiSecret = "placeholder-secret";
        PreviewBuild = true;
    }
}
