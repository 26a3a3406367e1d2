using System;
using System.IO;
using System.Threading;
using Assets.Core;
using Assets.Core.Network;
using Assets.GameLogic.GameModules.GameOnlineModule;
using CProto;
using Xunit;

namespace Game.Tests
{
    /// <summary>The connection against the server stand-in on a free loopback port.</summary>
    public class NetworkTests : IDisposable
    {
        /// <summary>
        /// Receives everything written to stderr while the test runs; the tests assert that it
        /// stays empty or that it holds a given report.
        /// </summary>
        readonly StringWriter _err = new StringWriter();
        /// <summary>
        /// Captured at construction so that `Dispose` can put the real stderr back; otherwise later
        /// tests would keep writing into this instance's writer.
        /// </summary>
        readonly TextWriter _oldErr = Console.Error;
        /// <summary>
        /// True only while `Frame` is inside `Update`; a handler checks it to prove it was called
        /// from the frame and not from the connection's own thread.
        /// </summary>
        bool _inUpdate;

        public NetworkTests()
        {
            Console.SetError(_err);
        }

        public void Dispose()
        {
            Module<GameOnlineManager>.Destroy();
            GameServer.Stop();
            // Cleared so that a later test that never sets the port does not pick up this test's
            // stopped one.
            Environment.SetEnvironmentVariable("GAME_SERVER_PORT", null);
            Console.SetError(_oldErr);
        }

        NetConnection Connect(int port)
        {
            // Must be set before `Create`, because creating the module is what makes
            // `MainConnection`.
            Environment.SetEnvironmentVariable("GAME_SERVER_PORT", port.ToString());
            Module<GameOnlineManager>.Create();
            return GameOnlineManager.MainConnection;
        }

        void Frame()
        {
            _inUpdate = true;
            Module<GameOnlineManager>.Instance.Update();
            _inUpdate = false;
        }

        bool Pump(Func<bool> done)
        {
            // Polls at most 300 times, sleeping 10 ms each time, so about 3 seconds in all, and
            // stops early once `done` is true; each round runs one frame so that queued state
            // changes and reports get delivered.
            for (int i = 0; i < 300 && !done(); i++)
            {
                Thread.Sleep(10);
                Frame();
            }
            // Checked once more after the loop, so a timeout returns false and the assert that
            // calls this fails.
            return done();
        }

        [Fact]
        public void AnswerReachesHandlersOnMainThreadUntilUnregistered()
        {
            NetConnection conn = Connect(GameServer.Start(0));
            int thread = Environment.CurrentManagedThreadId;
            CMD_STATUE_INFOSC answer = null;
            int first = 0, second = 0;
            // Checks it is on the test thread inside `Update`, then decodes the whole payload,
            // from offset 0 to `len`, as the answer.
            PkgMsgEventHandler h1 = (ref byte[] data, int len) =>
            {
                Assert.True(_inUpdate && Environment.CurrentManagedThreadId == thread);
                answer = new CMD_STATUE_INFOSC();
                answer.Decode(ref data, 0, len);
                first++;
            };
            PkgMsgEventHandler h2 = (ref byte[] data, int len) => second++;
            // Two handlers are registered on one message id, and one message must call each of
            // them exactly once.
            conn.RegisterMsg(MsgID.MSG_STATUE_INFO, h1);
            conn.RegisterMsg(MsgID.MSG_STATUE_INFO, h2);
            conn.SendMsg(new CMD_STATUE_INFOCS { Cmd = MsgID.MSG_STATUE_INFO, m_dwRoleId = 7 });
            Frame();
            Assert.Equal(1, first);
            Assert.Equal(1, second);
            Assert.Equal(NetConnection.ConnState.Connected, conn.State);
            Assert.Equal(1, answer.m_infos_arraylen);
            Assert.Equal(1001u, answer.m_infos[0].m_info.m_dwBaseID);

            // Only `h1` is removed: the second message must raise `second` to 2 and leave `first`
            // at 1.
            conn.UnregisterMsg(MsgID.MSG_STATUE_INFO, h1);
            conn.SendMsg(new CMD_STATUE_INFOCS { Cmd = MsgID.MSG_STATUE_INFO });
            Frame();
            Assert.Equal(2, second);
            Assert.Equal(1, first);
            Assert.Equal("", _err.ToString());
        }

        [Fact]
        public void GameStartedAgainstTheServerConnects()
        {
            // Goes through the whole boot scene instead of `Connect`, so the port is set here
            // directly.
            Environment.SetEnvironmentVariable("GAME_SERVER_PORT", GameServer.Start(0).ToString());
            Harness.FreshPrefs();
            Assert.Equal("", Harness.Run("BootScene", false, "frames 10").Err);
            Assert.Equal(NetConnection.ConnState.Connected, GameOnlineManager.MainConnection.State);
            // Quitting closes the connection on purpose; the state must be `Closed`, not `Lost`,
            // and nothing may be reported.
            Player.Quit();
            Assert.Equal(NetConnection.ConnState.Closed, GameOnlineManager.MainConnection.State);
            Assert.Equal("", _err.ToString());
        }

        [Fact]
        public void ConnectionThatCannotBeMadeIsReported()
        {
            int port = GameServer.Start(0);
            GameServer.Stop();
            NetConnection conn = Connect(port);
            Assert.True(Pump(() => conn.State == NetConnection.ConnState.Failed));
            Assert.True(Pump(() => _err.ToString().Contains("cannot connect to game server")));
        }

        [Fact]
        public void LostConnectionIsReported()
        {
            NetConnection conn = Connect(GameServer.Start(0));
            Assert.True(Pump(() => conn.State == NetConnection.ConnState.Connected));
            GameServer.Stop();
            Assert.True(Pump(() => conn.State == NetConnection.ConnState.Lost));
            Assert.True(Pump(() => _err.ToString().Contains("connection to game server lost")));
            // Sending on a lost connection is expected to report "not connected" at once, with no
            // frame needed.
            conn.SendMsg(new CMD_STATUE_INFOCS { Cmd = MsgID.MSG_STATUE_INFO });
            Assert.Contains("not connected", _err.ToString());
        }

        [Fact]
        public void ConnectionClosedAndMadeAgainStaysConnected()
        {
            int port = GameServer.Start(0);
            // the closed connection's thread fails before or after the new one is made: five tries
            for (int i = 0; i < 5; i++)
            {
                // A bare connection with no module and no `Update`: the state changes are polled
                // with `SpinWait` alone, up to 3 s each.
                NetConnection conn = new NetConnection();
                conn.Connect("127.0.0.1", port);
                Assert.True(SpinWait.SpinUntil(() => conn.State == NetConnection.ConnState.Connected, 3000));
                conn.Close();
                conn.Connect("127.0.0.1", port);
                Assert.True(SpinWait.SpinUntil(() => conn.State == NetConnection.ConnState.Connected, 3000));
                // the old thread's failure comes at once, if it comes
                SpinWait.SpinUntil(() => conn.State != NetConnection.ConnState.Connected, 100);
                // After waiting 100 ms for any late failure from the closed connection, the new
                // connection must still be `Connected`.
                Assert.Equal(NetConnection.ConnState.Connected, conn.State);
                conn.Close();
            }
        }

        [Fact]
        public void ArrayGoesOnTheWireAfterItsLength()
        {
            // Two elements, with `m_infos_arraylen` set to match them.
            CMD_STATUE_INFOSC msg = new CMD_STATUE_INFOSC { m_infos_arraylen = 2, m_infos = new[] { new StatueInfo { m_dwType = 3 }, new StatueInfo { m_info = new SimpleRoleBase { m_dwBaseID = 9 } } } };
            byte[] data = msg.Encode();
            // The first two bytes, read as a `ushort`, must be the element count 2, written before
            // any element.
            Assert.Equal(2, BitConverter.ToUInt16(data, 0));
            CMD_STATUE_INFOSC back = new CMD_STATUE_INFOSC();
            // `Decode` must consume exactly the bytes that `Encode` produced.
            Assert.Equal(data.Length, back.Decode(ref data, 0, data.Length));
            Assert.Equal(3u, back.m_infos[0].m_dwType);
            Assert.Equal(9u, back.m_infos[1].m_info.m_dwBaseID);
        }
    }
}
