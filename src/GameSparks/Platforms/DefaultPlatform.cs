/*
 * Supplies the platform services the core asks for: a new GameSparksTimer, HMAC through
 * GameSparksUtil, and a GameSparksWebSocket that is initialized with the URL and the four
 * callbacks before it is returned.
 */
using System;
using GameSparks.Core;


namespace GameSparks.Platforms
{
	public class DefaultPlatform : PlatformBase
	{	
		public DefaultPlatform() : base() { }
		public override IGameSparksTimer GetTimer() { return new GameSparksTimer(); }
		public override string MakeHmac(string stringToHmac, string secret) { return GameSparksUtil.MakeHmac(stringToHmac, secret); }
		
		public override IGameSparksWebSocket GetSocket(string url, Action<string> messageReceived, Action closed, Action opened, Action<string> error)
		{
            GameSparksWebSocket gameSparksWebSocket = new GameSparksWebSocket();
            gameSparksWebSocket.Initialize(url, messageReceived, closed, opened, error);
			return gameSparksWebSocket;
		}
	}
}
