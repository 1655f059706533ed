// Stand-in for the GameSparks SDK platform layer (GameSparks.Platforms): PlatformBase, GameSparksTimer, GameSparksWebSocket (wired to the in-process backend).
using System;
using System.Collections.Generic;
using GameSparks.Core;
using UnityEngine;

namespace GameSparks.Platforms
{
    public interface IControlledTimer
    {
        void Update(long ticks);
    }

    // The timer controller is the game's own GameSparks.Platforms.TimerController (src/), reached through the platform's assembly.
    internal sealed class Timers
    {
        internal static Timers Current;
        internal Action Update;
        internal Action<IControlledTimer> Add, Remove;

        internal static Timers For(PlatformBase platform)
        {
            Type type = platform.GetType().Assembly.GetType("GameSparks.Platforms.TimerController");
            if (type == null) return null;
            object c = Activator.CreateInstance(type);
            ((Action)Delegate.CreateDelegate(typeof(Action), c, "Initialize"))();
            return new Timers
            {
                Update = (Action)Delegate.CreateDelegate(typeof(Action), c, "Update"),
                Add = (Action<IControlledTimer>)Delegate.CreateDelegate(typeof(Action<IControlledTimer>), c, "AddTimer"),
                Remove = (Action<IControlledTimer>)Delegate.CreateDelegate(typeof(Action<IControlledTimer>), c, "RemoveTimer"),
            };
        }
    }

    public abstract class PlatformBase : MonoBehaviour
    {
        Timers timers;

        public abstract IGameSparksTimer GetTimer();
        public abstract string MakeHmac(string stringToHmac, string secret);
        public abstract IGameSparksWebSocket GetSocket(string url, Action<string> messageReceived, Action closed, Action opened, Action<string> error);

        protected virtual void Start()
        {
            DontDestroyOnLoad(gameObject);
            timers = Timers.Current = Timers.For(this);
            GS.Initialise(this);
        }

        protected virtual void Update() { if (timers != null) timers.Update(); }

        protected virtual void OnDestroy()
        {
            if (Timers.Current == timers) { GS.Shutdown(false); Timers.Current = null; }
        }
    }

    public class GameSparksTimer : IControlledTimer, IGameSparksTimer
    {
        long interval, elapsed;
        Action callback;
        Timers owner;

        public void Initialize(int interval, Action callback)
        {
            this.interval = interval * TimeSpan.TicksPerMillisecond;
            this.callback = callback;
            owner = Timers.Current;
            if (owner != null) owner.Add(this);
        }

        public void Update(long ticks)
        {
            elapsed += ticks;
            if (callback == null || elapsed < interval) return;
            elapsed = 0;
            callback();
        }

        public void Stop()
        {
            callback = null;
            if (owner != null) owner.Remove(this);
            owner = null;
        }
    }

    // No real socket: Open connects to GameSparks.Backend; what either side sends arrives on a later frame (Engine.Frame).
    public class GameSparksWebSocket : IGameSparksWebSocket
    {
        static readonly List<GameSparksWebSocket> live = new List<GameSparksWebSocket>();
        readonly Queue<KeyValuePair<int, Action>> inbox = new Queue<KeyValuePair<int, Action>>();
        Action<string> messageReceived, error;
        Action closed, opened;
        Backend.Connection connection;

        GameSparksWebSocketState State;

        static GameSparksWebSocket()
        {
            Engine.Frame += Pump;
            Engine.Resetting += () => live.Clear();
        }

        public void Initialize(string url, Action<string> messageReceived, Action closed, Action opened, Action<string> error)
        {
            this.messageReceived = messageReceived; this.closed = closed; this.opened = opened; this.error = error;
            State = GameSparksWebSocketState.Closed;
        }

        public void Open()
        {
            State = GameSparksWebSocketState.Connecting;
            live.Add(this);
            Later(() => { State = GameSparksWebSocketState.Open; if (opened != null) opened(); });
            connection = Backend.Connect(text => Later(() => { if (State == GameSparksWebSocketState.Open && messageReceived != null) messageReceived(text); }), Drop);
        }

        public void Send(string message)
        {
            if (State == GameSparksWebSocketState.Closed) { if (error != null) error("socket closed"); return; }
            connection.Receive(message);
        }

        public void Close()
        {
            if (State == GameSparksWebSocketState.Closed) return;
            connection.Close();
            Drop();
        }

        void Drop() { if (State != GameSparksWebSocketState.Closed) { State = GameSparksWebSocketState.Closed; Later(() => { live.Remove(this); if (closed != null) closed(); }); } }

        void Later(Action a) { inbox.Enqueue(new KeyValuePair<int, Action>(Engine.FrameCount, a)); }

        static void Pump()
        {
            foreach (GameSparksWebSocket s in live.ToArray())
                while (s.inbox.Count > 0 && s.inbox.Peek().Key < Engine.FrameCount)
                {
                    Action a = s.inbox.Dequeue().Value;
                    try { a(); }
                    catch (Exception e) { Debug.LogException(e); }
                }
        }
    }
}

namespace GameSparks.RT
{
    public struct RTVector
    {
        public float? x, y, z, w;
        public RTVector(float x, float y) { this.x = x; this.y = y; z = null; w = null; }
        public RTVector(float x, float y, float z) { this.x = x; this.y = y; this.z = z; w = null; }
        public RTVector(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    }

    /// <summary>
    /// Only vectors can be stored here; the SDK's RTData also holds ints, longs, floats, doubles,
    /// strings and nested data.
    /// </summary>
    public class RTData
    {
        readonly Dictionary<uint, RTVector> vectors = new Dictionary<uint, RTVector>();

        public RTData SetRTVector(uint index, RTVector value) { vectors[index] = value; return this; }
        public RTVector? GetRTVector(uint index) { return vectors.TryGetValue(index, out RTVector v) ? (RTVector?)v : null; }
    }
}
