// Stand-in for the TCP game server that ConnectServer talks to: frames of a 2-byte little-endian length (header included) and UTF-8 "CMD:field:..." text.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

class Client
{
	public Socket Socket;
	public string Nick = "", Avatar = "0", X = "0", Y = "0", Move = "0", Dir = "1";
	public bool Joined;
	public List<Client> View = new List<Client>(); // the users in the order this client's UserList holds them
}

static class Program
{
	static readonly object Lock = new object();
	static readonly List<Client> Clients = new List<Client>();

	static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 12000;
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Console.WriteLine("game server listening on " + listener.LocalEndpoint);
		while (true)
		{
			Client c = new Client { Socket = listener.AcceptSocket() };
			lock (Lock) Clients.Add(c);
			Console.WriteLine("connected " + c.Socket.RemoteEndPoint);
			Send(c, "CONNECT");
			new Thread(() => Serve(c)) { IsBackground = true }.Start();
		}
	}

	static void Send(Client c, string text)
	{
		byte[] body = Encoding.UTF8.GetBytes(text);
		byte[] frame = new byte[body.Length + 2];
		frame[0] = (byte)(frame.Length & 0xff);
		frame[1] = (byte)(frame.Length >> 8);
		Buffer.BlockCopy(body, 0, frame, 2, body.Length);
		try { c.Socket.Send(frame); } catch (Exception) { }
	}

	static void Serve(Client c)
	{
		byte[] buffer = new byte[4096];
		int len = 0;
		try
		{
			while (true)
			{
				int r = c.Socket.Receive(buffer, len, buffer.Length - len, SocketFlags.None);
				if (r <= 0) break;
				len += r;
				while (len >= 2)
				{
					int size = buffer[0] | (buffer[1] << 8);
					if (size < 2 || size > buffer.Length) { Console.WriteLine("bad frame dropped"); len = 0; break; }
					if (len < size) break;
					string msg = Encoding.UTF8.GetString(buffer, 2, size - 2);
					len -= size;
					Buffer.BlockCopy(buffer, size, buffer, 0, len);
					if (!Handle(c, msg)) { Leave(c); return; }
				}
			}
		}
		catch (Exception) { }
		Leave(c);
	}

	static string UserLine(Client u)
	{
		return string.Join(":", "USER", u.Nick, u.X, u.Y, u.Move, u.Dir, u.Avatar);
	}

	static bool Handle(Client c, string msg)
	{
		Console.WriteLine("< " + msg);
		string[] f = msg.Split(':');
		string rest = msg.IndexOf(':') < 0 ? "" : msg.Substring(msg.IndexOf(':') + 1);
		lock (Lock)
		{
			switch (f[0])
			{
				case "CONNECT":
					if (c.Joined || f.Length < 3) return true;
					c.Nick = f[1]; c.Avatar = f[2]; c.Joined = true;
					c.View.Add(c);
					Send(c, "ADDUSER:" + c.Avatar);
					foreach (Client o in Clients)
					{
						if (o == c || !o.Joined) continue;
						o.View.Add(c);
						Send(o, UserLine(c));
						c.View.Add(o);
						Send(c, UserLine(o));
					}
					return true;
				case "MOVE":
				case "JUMP":
					if (f.Length > 2) { c.X = f[1]; c.Y = f[2]; }
					Relay(c, f[0], rest);
					return true;
				case "CHAT":
					Relay(c, f[0], rest);
					return true;
				case "DISCONNECT":
					return false;
				default:
					return true;
			}
		}
	}

	static void Relay(Client c, string cmd, string rest)
	{
		if (!c.Joined) return;
		foreach (Client o in Clients)
			if (o != c && o.Joined && o.View.Contains(c))
				Send(o, cmd + ":" + o.View.IndexOf(c) + ":" + rest);
	}

	static void Leave(Client c)
	{
		lock (Lock)
		{
			if (!Clients.Remove(c)) return;
			foreach (Client o in Clients)
			{
				int i = o.View.IndexOf(c);
				if (i < 0) continue;
				o.View.RemoveAt(i);
				Send(o, "REMOVE:" + i);
			}
		}
		Console.WriteLine("left " + (c.Nick.Length > 0 ? c.Nick : "(unnamed)"));
		try { c.Socket.Close(); } catch (Exception) { }
	}
}
