// The TCP client (ConnectServer scene) against the game server stand-in or a test-played server, and the legacy-networking scene.
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class NetworkTests : GameTest
	{
		/// <summary>
		/// Port of the started game server; it stays 0 until the first call and is reused by later
		/// tests in this process.
		/// </summary>
		static int serverPort;

		// The game server stand-in (stubs/GameServer), started once in this process on a free loopback port.
		static int GameServer()
		{
			if (serverPort == 0)
			{
				int port = FreePort();
				// Loads the GameServer assembly and runs its non-public static Program.Main with
				// the port as the only argument. It runs on a background thread so it does not
				// block the test.
				MethodInfo main = Assembly.Load("GameServer").GetType("Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
				new Thread(() => main.Invoke(null, new object[] { new[] { port.ToString() } })) { IsBackground = true }.Start();
				// Opening and closing a Peer waits until the server accepts connections.
				new Peer(port).Dispose();
				serverPort = port;
			}
			return serverPort;
		}

		static int FreePort()
		{
			// Port 0 lets the OS pick a free port. The listener stops again so the server can bind
			// it.
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		// The ConnectServer scene with the address and nickname typed in, avatar 2 chosen, connected. ConnectServer's port is a
		// private constant (12000); the test points it at the port in use.
		static void Connect(int port)
		{
			Run("load ConnectServer", "frames 1", "type Address 127.0.0.1", "type NickName alice", "click Avatar2");
			// Reflection overwrites the private port after the scene has loaded and before the
			// Connect tap uses it.
			typeof(ConnectServer).GetField("port", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Get<ConnectServer>("ConnectServer"), port);
			Run("click Connect");
		}

		// Steps frames while the bytes travel (real I/O), until the condition holds or about 3 s have passed.
		static bool Until(Func<bool> condition)
		{
			// Up to 300 rounds of a 10 ms sleep and one frame.
			for (int i = 0; i < 300 && !condition(); i++)
			{
				Thread.Sleep(10);
				Run("frames 1");
			}
			return condition();
		}

		static GameObject User(int avatar)
		{
			// Avatar n is the object User(n + 1), so avatar 5 is "User6(Clone)".
			return GameObject.Find("User" + (avatar + 1) + "(Clone)");
		}

		/// <summary>
		/// A two-byte little-endian length that counts header plus body, then the UTF-8 body. For
		/// example, "CONNECT" gives bytes 9, 0. Passing length overrides it to build malformed
		/// frames.
		/// </summary>
		static byte[] Frame(string text, int length = -1)
		{
			byte[] body = Encoding.UTF8.GetBytes(text);
			if (length < 0) length = body.Length + 2;
			return new[] { (byte)length, (byte)(length >> 8) }.Concat(body).ToArray();
		}

		// Another client of the game server, played by the test.
		sealed class Peer : IDisposable
		{
			readonly Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp) { ReceiveTimeout = 5000 };

			public Peer(int port)
			{
				// Retries after each of the first 50 failures, 100 ms apart. The 51st failure is
				// not caught because the filter is false.
				for (int i = 0; ; i++)
					try { socket.Connect(IPAddress.Loopback, port); return; }
					catch (SocketException) when (i < 50) { Thread.Sleep(100); }
			}

			public void Send(string text) { socket.Send(Frame(text)); }

			public string Next()
			{
				byte[] head = Read(2);
				// Reads the header, then length minus 2 body bytes.
				return Encoding.UTF8.GetString(Read((head[0] | head[1] << 8) - 2));
			}

			public string Await(string message)
			{
				string m;
				// Discards messages until the expected one arrives. The 5 s receive timeout ends a
				// wait that never matches.
				while ((m = Next()) != message) { }
				return m;
			}

			byte[] Read(int n)
			{
				byte[] b = new byte[n];
				// Receive can return fewer bytes than asked, so this loops until n bytes are in.
				for (int got = 0; got < n; )
					got += socket.Receive(b, got, n - got, SocketFlags.None);
				return b;
			}

			public void Dispose() { socket.Close(); }
		}

		// J24: TCP game client
		[Fact]
		public void J24_TcpGameClient()
		{
			int port = GameServer();
			Connect(port);
			Assert.Equal("127.0.0.1", PlayerPrefs.GetString("ADDR"));
			Assert.True(Until(() => User(2) != null), "ADDUSER makes the own hero");

			using (Peer bob = new Peer(port))
			{
				// A new client is greeted with CONNECT and answers with its name and avatar. It
				// then gets ADDUSER for itself and a USER line for alice.
				Assert.Equal("CONNECT", bob.Next());
				bob.Send("CONNECT:bob:5");
				Assert.Equal("ADDUSER:5", bob.Next());
				Assert.Equal("USER:alice:0:0:0:1:2", bob.Next());
				Assert.True(Until(() => User(5) != null), "USER makes the other's hero");

				Run("type Chat hello", "click Send");
				Assert.Equal("CHAT:1:hello", bob.Next());
				// Coordinates come with a dot, whatever the player's locale.
				CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
				bob.Send("MOVE:4:2.5:0");
				Assert.True(Until(() => User(5).transform.position == new Vector3(4, 2.5f, 0)));
				bob.Send("JUMP:6:1");
				Assert.True(Until(() => User(5).transform.position == new Vector3(6, 1, 0)));

				// cy connects and then closes; REMOVE takes only cy's hero away.
				using (Peer cy = new Peer(port))
				{
					cy.Next();
					cy.Send("CONNECT:cy:7");
					Assert.True(Until(() => User(7) != null));
				}
				Assert.True(Until(() => User(7) == null), "REMOVE takes the leaver's hero away");
				Assert.NotNull(User(5));

				// Leaving the scene closes alice's connection, which bob sees as REMOVE:1.
				Run("load Title");
				Assert.Equal("REMOVE:1", bob.Await("REMOVE:1"));
			}
		}

		[Fact]
		public void ConnectServerReassemblesSplitFramesAndDropsABadLength()
		{
			TcpListener server = new TcpListener(IPAddress.Loopback, 0);
			server.Start();
			Connect(((IPEndPoint)server.LocalEndpoint).Port);
			using (Socket client = server.AcceptSocket())
			{
				byte[] add = Frame("ADDUSER:1");
				// Sends only 5 bytes, the header plus 3 body bytes. No user may appear until the
				// rest arrives, along with a second frame in the same send.
				client.Send(add.Take(5).ToArray());
				Thread.Sleep(50);
				Run("frames 3");
				Assert.Null(User(1));
				client.Send(add.Skip(5).Concat(Frame("USER:bob:3:0:0:1:2")).ToArray());
				Assert.True(Until(() => User(1) != null && User(2) != null), "a frame split over two reads, then two frames in one");

				// A length under the header's size drops everything buffered with it; the next frame reads again.
				client.Send(Frame("x", 1).Concat(Frame("USER:cy:4:0:0:1:3")).ToArray());
				Thread.Sleep(50);
				Run("frames 3");
				Assert.Null(User(3));
				client.Send(Frame("USER:dan:5:0:0:1:4"));
				Assert.True(Until(() => User(4) != null));
				Assert.Null(User(3));
			}
			server.Stop();
		}

		[Fact]
		public void ConnectingAgainStopsTheOldReader()
		{
			TcpListener server = new TcpListener(IPAddress.Loopback, 0);
			server.Start();
			Connect(((IPEndPoint)server.LocalEndpoint).Port);
			// Connecting again with an address that does not parse logs a FormatException. The
			// earlier reader stops without an ObjectDisposedException.
			string output = Run("type Address abc", "click Connect", "frames 2");
			Assert.Contains("FormatException", output);
			Assert.DoesNotContain("ObjectDisposedException", output);
			server.Stop();
		}

		// J25: legacy networking
		[Fact]
		public void J25_LegacyNetworking()
		{
			Run("load NetworkManager", "frames 1", "click UI Root/Connect", "frames 3");
			Player me = UnityEngine.Object.FindObjectOfType<Player>();
			Assert.True(me.GetComponent<NetworkView>().isMine);
			Run("frames 30");
			Vector3 start = me.transform.position;
			// 25 frames of RightArrow move about 3 units. Holding the on-screen Left button for 25
			// frames brings the player back.
			Run("hold RightArrow 25");
			Assert.InRange(me.transform.position.x - start.x, 2.9f, 3.1f);
			Run("press UI Root/Left 25");
			Assert.InRange(me.transform.position.x - start.x, -0.1f, 0.1f);
			// The jump rises over 0.5 in 10 frames and lands back on the start height within 100.
			Run("hold UpArrow 1", "frames 10");
			Assert.True(me.transform.position.y > start.y + 0.5f);
			Run("frames 100");
			Assert.InRange(me.transform.position.y, start.y - 0.05f, start.y + 0.05f);

			Run("remote join peer", "frames 1");
			Player peer = UnityEngine.Object.FindObjectsOfType<Player>().Single(p => p != me);
			Assert.False(peer.GetComponent<NetworkView>().isMine);
			// The peer moves toward x 5 gradually and keeps moving while the own player walks,
			// reaching 5 after 100 frames.
			Run("remote state peer 5 0", "frames 2");
			float x = peer.transform.position.x;
			Assert.InRange(x, 0.01f, 4.99f);
			Run("hold RightArrow 10");
			Assert.True(peer.transform.position.x > x);
			Run("frames 100");
			Assert.Equal(5f, peer.transform.position.x, 2);
		}
	}
}
