/*
 * Connects to a game server over TCP and exchanges length-prefixed UTF-8 text messages.
 * StartConnect opens a blocking socket to the typed address and starts the PacketProc coroutine.
 * PacketProc polls the socket each frame, gathers bytes in buffer and passes each complete frame
 * to ParsePacket. Messages are colon-separated commands: ParsePacket answers CONNECT and creates,
 * moves, makes jump or removes Hero objects kept in UserList, whose list index is the user index
 * the server sends. WriteLine frames and sends outgoing text.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Text;
using System.Collections.Generic;
using System.Globalization;

public class ConnectServer : MonoBehaviour
{
	/// <summary>
	/// Static, so every ConnectServer shares one socket.
	/// </summary>
	static Socket SocketTCP = null;

	string addr = "127.0.0.1";
	int port = 12000;

	int recvlen;
	/// <summary>
	/// Reassembly buffer where each frame starts at index 0; recvlen counts the valid bytes at its
	/// start.
	/// </summary>
	byte[] buffer = new byte [ 4096 ];
	
	private static ConnectServer instance;
	
	public static ConnectServer Instance {
		get{ return instance; }
	}
	
	public InputField NickName;
	public InputField Address;

	public GameObject[] UserPrefabs;
	
	public int AvatarType;

	List<Hero> UserList = new List<Hero> ();
	
	void Start ()
	{
		instance = this;
		Address.text = PlayerPrefs.GetString ("ADDR");
	}
	
	public void SetAvatar (int type)
	{
		AvatarType = type;
	}
	
	public void StartConnect ()
	{
		Disconnect ();
		
		PlayerPrefs.SetString("ADDR", Address.text);
		
		addr = Address.text;
		
		// Parse accepts only a literal IP address, and invalid text throws before any socket is
		// created.
		IPAddress _ipAddr = IPAddress.Parse ( addr );
		int _port = System.Convert.ToInt32( port );
		
		SocketTCP = new Socket ( AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp );
		// Sets 10,000 ms timeouts for blocking sends and receives.
		SocketTCP.SetSocketOption ( SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 10000 );
		SocketTCP.SetSocketOption ( SocketOptionLevel.Socket, SocketOptionName.SendTimeout, 10000 );
		SocketTCP.Connect ( new IPEndPoint (_ipAddr, _port ) );

		// Started by name so that Disconnect and OnDestroy can stop it with the same string.
		StartCoroutine ( "PacketProc" );
	}
	
	/// <summary>
	/// Each frame is a 2-byte little-endian length that counts the header itself, followed by the
	/// UTF-8 text. For example, "CHAT:hi" is 7 bytes, so the header is 9 (bytes 09 00). Any
	/// exception, including text that does not fit the 4096-byte buffer, is swallowed and nothing
	/// is sent.
	/// </summary>
	public void WriteLine ( string text )
	{
		try 
		{
			if ( SocketTCP != null && SocketTCP.Connected )
			{
				byte [] _buff = new byte [ 4096 ];
				System.Buffer.BlockCopy (ShortToByte(Encoding.UTF8.GetBytes(text).Length +2), 0, _buff, 0, 2);
				System.Buffer.BlockCopy ( Encoding.UTF8.GetBytes (text), 0, _buff, 2, Encoding.UTF8.GetBytes(text).Length);
				SocketTCP.Send ( _buff, Encoding.UTF8.GetBytes(text).Length+2, 0 );
			}
		} 
		catch ( System.Exception )
		{
		}
	}

	
	public void SendChat ( InputField input )
	{
		WriteLine ( string.Format ("CHAT:{0}",input.text) );
	}
	
	public void Disconnect ()
	{
		if ( SocketTCP != null )
		{
			SocketTCP.Close();
		}
		
		StopCoroutine ( "PacketProc" );
	}
	
	/// <summary>
	/// Reads only what Available reports and what fits in the free part of buffer, so Receive has
	/// data waiting and the loop returns to the frame each pass.
	/// </summary>
	IEnumerator PacketProc ()
	{
		while ( true )
		{
			int _count = System.Math.Min ( SocketTCP.Available, buffer.Length - recvlen );
			if ( _count > 0 )
			{
				byte [] _buff = new byte [ 4096 ];
				_count = System.Math.Min ( _count, _buff.Length );
				int _r = SocketTCP.Receive ( _buff, _count, 0 );
				
				if ( _r > 0 ) 
				{
					System.Buffer.BlockCopy ( _buff, 0, buffer, recvlen, _r );
					recvlen += _r;
					
					while ( recvlen >= 2 )
					{
						// The header is read as a signed 16-bit value in machine byte order, which
						// matches ShortToByte on little-endian devices.
						int _len = System.BitConverter.ToInt16 ( buffer, 0 );
						
						// A length under 2 cannot hold its own header, and over 4096 cannot fit
						// the buffer; either one discards all buffered bytes.
						if ( _len < 2 || _len > buffer.Length )
						{
							recvlen = 0;
							break;
						}
						
						// Example: with 12 bytes buffered and a header of 9, one frame is parsed,
						// the remaining 3 bytes move to the front, and recvlen becomes 3. The next
						// header is then read, and the loop waits if that frame is not complete
						// yet.
						if ( recvlen >= _len ) 
						{
							ParsePacket(_len);
							
							recvlen -= _len;
							System.Buffer.BlockCopy ( buffer, _len, buffer, 0, recvlen );
						}
						else break;
					}
				}
			}
			
			yield return null;
		}
	}
	
	/// <summary>
	/// Writes the low byte first and keeps only the low 16 bits; for example, 300 becomes 2C 01.
	/// </summary>
	public static byte [] ShortToByte ( int val )
	{
		byte [] _ret = new byte [ 2 ];
		
		_ret [ 1 ] = (byte)((val & 0xff00)>>8);
		_ret [ 0 ] = (byte)((val & 0x00ff));
		
		return _ret;
	}

	private bool IsUserIndex ( int index )
	{
		return index >= 0 && index < UserList.Count;
	}

	/// <summary>
	/// Out-of-range types are ignored. Each Hero is appended, so its index is its order of
	/// creation, shifted by later removals.
	/// </summary>
	public void CreatePlayer ( int type, Vector3 pos, MOVE move, MOVE dir, string nick, bool isPlayer )
	{
		if ( UserPrefabs == null || type < 0 || type >= UserPrefabs.Length )
		{
			return;
		}

		GameObject _clone = (GameObject)Instantiate(UserPrefabs[type], pos, Quaternion.identity);
		Hero _control = _clone.GetComponent<Hero>();

		_control.isPlayer = isPlayer;

		UserList.Add (_control);
	}
	
	public void ParsePacket(int length)
	{
		// The payload starts after the 2-byte header, hence the offset of 2 and length minus 2.
		string _msg = Encoding.UTF8.GetString(buffer, 2, length -2);
		string [] _cmd = _msg.Split (':');
		
		if ( _cmd[0].Equals ("CONNECT") ) 
		{
			// Answers CONNECT with the typed nickname and the selected avatar type.
			WriteLine ( string.Format("CONNECT:{0}:{1}", NickName.text, AvatarType) );
		}
		else if ( _cmd[0].Equals ("USER") ) 
		{
			// Expected layout is USER:nick:x:y:move:dir:type, with coordinates parsed in invariant
			// culture (dot as decimal separator). Users created this way get isPlayer false.
			if ( _cmd.Length < 7 ) return;
			
			CreatePlayer ( 
			              int.Parse(_cmd[6]),
			              new Vector3 ( float.Parse(_cmd[2], CultureInfo.InvariantCulture),float.Parse(_cmd[3], CultureInfo.InvariantCulture),0f),
			              (MOVE)int.Parse(_cmd[4]),
			              (MOVE)int.Parse(_cmd[5]),
			              _cmd[1],
			              false);
		}
		else if ( _cmd[0].Equals ("ADDUSER") ) 
		{
			// ADDUSER:type creates the local player at the origin with isPlayer true.
			if ( _cmd.Length < 2 ) return;
			
			CreatePlayer ( 
			              int.Parse(_cmd[1]),
			              Vector3.zero,
			              MOVE.STOP,
			              MOVE.DOWN,
			              string.Empty,
			              true);
		}
		else if ( _cmd[0].Equals ("CHAT") ) 
		{
			if ( _cmd.Length < 2 ) return;
			int _index = int.Parse(_cmd[1]);
		}
		else if ( _cmd[0].Equals ("MOVE") ) 
		{
			// MOVE:index:x:y:vy sets the position and the vertical velocity; the Hero needs a
			// Rigidbody for this.
			if ( _cmd.Length < 5 ) return;
			int _index = int.Parse(_cmd[1]);
			if ( !IsUserIndex(_index) ) return;
			
			UserList[_index].transform.position = new Vector3 (float.Parse(_cmd[2], CultureInfo.InvariantCulture), float.Parse(_cmd[3], CultureInfo.InvariantCulture),0);
			UserList[_index].GetComponent<Rigidbody>().velocity = new Vector3( 0, float.Parse(_cmd[4], CultureInfo.InvariantCulture),0);
		}
		else if ( _cmd[0].Equals ("JUMP") ) 
		{
			// JUMP:index:x:y moves the Hero, then sends SetJump to its GameObject.
			if ( _cmd.Length < 4 ) return;
			int _index = int.Parse(_cmd[1]);
			if ( !IsUserIndex(_index) ) return;
			
			UserList[_index].transform.position = new Vector3 (float.Parse(_cmd[2], CultureInfo.InvariantCulture), float.Parse(_cmd[3], CultureInfo.InvariantCulture),0);
			UserList[_index].SendMessage("SetJump");
		}
		
		else if ( _cmd[0].Equals ("REMOVE") ) 
		{
			// RemoveAt shifts every later user down one index, so later server indices must follow
			// the same shift.
			if ( _cmd.Length < 2 ) return;
			int _index = int.Parse(_cmd[1]);
			if ( !IsUserIndex(_index) ) return;
			
			Destroy(UserList[_index].gameObject);
			UserList.RemoveAt(_index);
		}
	}

	/// <summary>
	/// Sends DISCONNECT and closes the socket only after a 500 ms pause, which blocks the main
	/// thread.
	/// </summary>
	void OnDestroy ()
	{
		if ( SocketTCP != null && SocketTCP.Connected ) 
		{
			WriteLine("DISCONNECT");
			Thread.Sleep(500);
			SocketTCP.Close();
		}

		StopCoroutine ( "PacketProc" );
	}

	void Update()
	{
		// Quits while Escape is held.
		if (Input.GetKey(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
	
}
