using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using CProto;
using UnityEngine;

namespace Assets.Core.Network
{
    /// <summary>A message handler: data is the message body (after the id), msgLen its length.</summary>
    public delegate void PkgMsgEventHandler(ref byte[] data, int msgLen);

    /// <summary>
    /// TCP connection to the game server. A frame is, little-endian: [ushort n][ushort message id][body],
    /// n = 2 + body length (the bytes after n). Connecting and receiving run on a background thread; received
    /// messages and state changes are queued and handed out by Dispatch on the main thread, to every handler
    /// registered for the message's id. As frames here take no real time, Dispatch waits (up to 1 s) for the answers
    /// of the requests sent and not yet answered (X…SC for a request X…CS, else the next message), whoever registers for
    /// them and when, so that the frame after a request sees its answer; frames that arrive together
    /// are handed out together. A connection that cannot be made or is lost is logged as an error and shows in State.
    /// </summary>
    public class NetConnection
    {
        public enum ConnState
        {
            Connecting,
            Connected,
            Failed,
            Lost,
            Closed
        }

        /// <summary>
        /// One lock guards the inbox, the pending frames, the awaited answers, every write to the
        /// stream and every change of state. Dispatch waits on it too.
        /// </summary>
        readonly object _lock = new object();
        readonly Queue<Action> _inbox = new Queue<Action>();
        readonly List<byte[]> _pending = new List<byte[]>();
        /// <summary>
        /// Maps a message id to the number of requests sent under it that are still unanswered. A
        /// key is removed when its count reaches zero, so no key holds zero.
        /// </summary>
        readonly Dictionary<int, int> _awaiting = new Dictionary<int, int>();
        /// <summary>
        /// Shared by every connection. It caches the naming lookup per request type, so each type's
        /// reflection runs only once.
        /// </summary>
        static readonly Dictionary<Type, bool> Answered = new Dictionary<Type, bool>();
        /// <summary>Awaited: a request whose protocol has no answer of its name, answered by the next message of any id.</summary>
        const int AnyAnswer = -1;
        readonly Dictionary<int, List<PkgMsgEventHandler>> _handlers = new Dictionary<int, List<PkgMsgEventHandler>>();
        TcpClient _client;
        NetworkStream _stream;
        /// <summary>
        /// Volatile so that State, read without the lock, shows the latest value on any thread.
        /// </summary>
        volatile ConnState _state = ConnState.Closed;

        public ConnState State
        {
            get { return _state; }
        }

        public void Connect(string host, int port)
        {
            // Each Connect makes a new client. Run and Report compare against _client, so a thread
            // left from an earlier Connect changes nothing.
            _client = new TcpClient();
            _state = ConnState.Connecting;
            // TcpClient.Connect blocks. A background thread keeps the main thread free and does
            // not keep the process alive.
            Thread t = new Thread(() => Run(_client, host, port));
            t.IsBackground = true;
            t.Start();
        }

        void Run(TcpClient client, string host, int port)
        {
            try
            {
                client.Connect(host, port);
                lock (_lock)
                {
                    // A Close or a newer Connect came during the connect. This thread then leaves
                    // without taking the stream.
                    if (_state != ConnState.Connecting || client != _client)
                    {
                        return;
                    }
                    _stream = client.GetStream();
                    // Frames queued while connecting are written in send order, under the lock,
                    // before the state becomes Connected. SendMsg cannot interleave with them.
                    foreach (byte[] frame in _pending)
                    {
                        _stream.Write(frame, 0, frame.Length);
                    }
                    _pending.Clear();
                    _state = ConnState.Connected;
                }
            }
            catch (Exception e)
            {
                Report(client, ConnState.Failed, "cannot connect to game server " + host + ":" + port + ": " + e.Message);
                return;
            }
            try
            {
                byte[] head = new byte[4];
                List<KeyValuePair<int, byte[]>> batch = new List<KeyValuePair<int, byte[]>>();
                while (true)
                {
                    ReadAll(head, 4);
                    // n counts the 2-byte id plus the body. For n = 10 the body is 8 bytes and the
                    // frame is 12. An n below 2 makes a negative length, which throws and ends as
                    // Lost.
                    byte[] body = new byte[BitConverter.ToUInt16(head, 0) - 2];
                    ReadAll(body, body.Length);
                    batch.Add(new KeyValuePair<int, byte[]>(BitConverter.ToUInt16(head, 2), body));
                    // Frames already buffered are read first, so frames that arrive together are
                    // queued under one lock and handed out by the same Dispatch.
                    if (_stream.DataAvailable)
                    {
                        continue;
                    }
                    lock (_lock)
                    {
                        foreach (KeyValuePair<int, byte[]> m in batch)
                        {
                            // A fresh local per message, so each queued lambda holds its own
                            // message.
                            KeyValuePair<int, byte[]> msg = m;
                            _inbox.Enqueue(() => Deliver(msg.Key, msg.Value));
                            // An answer with its own id settles a request of that id. Any other
                            // message settles a request that has no named answer.
                            int key = _awaiting.ContainsKey(msg.Key) ? msg.Key : AnyAnswer;
                            int n;
                            if (_awaiting.TryGetValue(key, out n))
                            {
                                _awaiting[key] = n - 1;
                                if (n == 1)
                                {
                                    _awaiting.Remove(key);
                                }
                            }
                        }
                        // Wakes Dispatch if it is waiting for an answer.
                        Monitor.PulseAll(_lock);
                    }
                    batch.Clear();
                }
            }
            catch (Exception e)
            {
                Report(client, ConnState.Lost, "connection to game server lost: " + e.Message);
            }
        }

        void ReadAll(byte[] buf, int len)
        {
            for (int got = 0; got < len; )
            {
                // Read may return fewer bytes than asked, so the loop runs until len. A return of
                // 0 means the server closed the connection.
                int n = _stream.Read(buf, got, len - got);
                if (n <= 0)
                {
                    throw new EndOfStreamException("closed by the server");
                }
                got += n;
            }
        }

        void Report(TcpClient client, ConnState state, string error)
        {
            lock (_lock)
            {
                // Errors raised by Close, or by a replaced client, are not reported.
                if (_state == ConnState.Closed || client != _client)
                {
                    return;
                }
                _state = state;
                // Logged through the inbox so the error shows on the main thread, in order with
                // the messages.
                _inbox.Enqueue(() => Debug.LogError(error));
                Monitor.PulseAll(_lock);
            }
        }

        void Deliver(int id, byte[] body)
        {
            List<PkgMsgEventHandler> list;
            if (!_handlers.TryGetValue(id, out list))
            {
                return;
            }
            // Iterates over a copy, so handlers may register or unregister during delivery.
            foreach (PkgMsgEventHandler h in list.ToArray())
            {
                h(ref body, body.Length);
            }
        }

        /// <summary>Runs the queued messages' handlers; called on the main thread.</summary>
        public void Dispatch()
        {
            // One deadline for the whole call: Dispatch waits at most 1 s in total, however many
            // answers are awaited.
            DateTime until = DateTime.UtcNow.AddSeconds(1);
            while (true)
            {
                Action a;
                lock (_lock)
                {
                    // Waits only while nothing is queued, an answer is awaited and the connection
                    // can still bring it.
                    while (_inbox.Count == 0 && _awaiting.Count > 0 && (_state == ConnState.Connecting || _state == ConnState.Connected))
                    {
                        TimeSpan left = until - DateTime.UtcNow;
                        if (left <= TimeSpan.Zero || !Monitor.Wait(_lock, left))
                        {
                            // Past the deadline the awaited answers are dropped. Later Dispatch
                            // calls do not wait for them again, and the loop then ends.
                            _awaiting.Clear();
                        }
                    }
                    if (_inbox.Count == 0)
                    {
                        return;
                    }
                    a = _inbox.Dequeue();
                }
                // Runs outside the lock, so a handler can call SendMsg and the receive thread is
                // not held up.
                a();
            }
        }

        /// <summary>Whether the protocol has an answer to this request: CProto's X…SC beside its X…CS.</summary>
        static bool HasAnswer(CProtoBase msg)
        {
            Type t = msg.GetType();
            bool answered;
            if (!Answered.TryGetValue(t, out answered))
            {
                // Only a name ending in CS counts. For example, CProto.CMD_LOGINCS is answered
                // because CProto.CMD_LOGINSC exists in the same assembly.
                Answered[t] = answered = t.Name.EndsWith("CS") && t.Assembly.GetType(t.FullName.Substring(0, t.FullName.Length - 2) + "SC") != null;
            }
            return answered;
        }

        public void RegisterMsg(int id, PkgMsgEventHandler handler)
        {
            List<PkgMsgEventHandler> list;
            if (!_handlers.TryGetValue(id, out list))
            {
                _handlers[id] = list = new List<PkgMsgEventHandler>();
            }
            list.Add(handler);
        }

        public void UnregisterMsg(int id, PkgMsgEventHandler handler)
        {
            List<PkgMsgEventHandler> list;
            if (_handlers.TryGetValue(id, out list))
            {
                list.Remove(handler);
            }
        }

        public void SendMsg(CProtoBase msg)
        {
            byte[] body = msg.Encode();
            byte[] frame = new byte[4 + body.Length];
            // n is the body length plus 2 and must fit in a ushort. An 8-byte body gives n = 10.
            BitConverter.GetBytes((ushort)(2 + body.Length)).CopyTo(frame, 0);
            BitConverter.GetBytes(msg.Cmd).CopyTo(frame, 2);
            body.CopyTo(frame, 4);
            lock (_lock)
            {
                // Counted before the state checks. When the connection is neither Connecting nor
                // Connected, Dispatch does not wait for it.
                int key = HasAnswer(msg) ? msg.Cmd : AnyAnswer;
                int n;
                _awaiting.TryGetValue(key, out n);
                _awaiting[key] = n + 1;
                if (_state == ConnState.Connecting)
                {
                    // Written by Run once the connection is made.
                    _pending.Add(frame);
                    return;
                }
                if (_state != ConnState.Connected)
                {
                    Debug.LogError("message " + msg.Cmd + " not sent: not connected to the game server (" + _state + ")");
                    return;
                }
                try
                {
                    _stream.Write(frame, 0, frame.Length);
                    return;
                }
                catch (IOException e)
                {
                    // A failed write marks the connection Lost at once. The lock keeps Run from
                    // changing the state at the same moment.
                    _state = ConnState.Lost;
                    Debug.LogError("connection to game server lost: " + e.Message);
                }
            }
        }

        public void Close()
        {
            lock (_lock)
            {
                // Set before closing the client, so the receive thread's resulting failure is not
                // reported.
                _state = ConnState.Closed;
                if (_client != null)
                {
                    _client.Close();
                }
            }
        }
    }
}
