using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// Packet ids of the game server protocol. Each name is the one PacketProcess gives the packet's
/// send_/recv_ methods, so the handler of a packet is "recv_" + its name here. The ids are those
/// PacketProcess sends and hands to ErrorProcess.OnPacketError. 15 and 16 are not used by the
/// client; CS_S_UPDATE_GAMEINFO, a server push, has no id anywhere in the code and takes 27, the
/// only free id in the run 17 to 30.
/// </summary>
public enum PROTOCOL_ID
{
	CS_R_LOGIN						= 1,
	CS_R_USERINFO					= 2,
	CS_R_ITEMLIST					= 3,
	CS_R_BUY_ITEM					= 4,
	CS_R_EQUIP_ITEM					= 5,
	CS_R_START_GAME					= 6,
	CS_R_END_GAME					= 7,
	CS_R_USE_ITEM					= 8,
	CS_S_MAINTAIN_LIFE				= 9,
	CS_R_GET_MESSAGELIST			= 10,
	CS_R_SEND_MESSAGE				= 11,
	CS_R_DEL_MESSAGE				= 12,
	CS_R_CHARGE_COIN				= 13,
	CS_R_GET_FRIENDSCORELIST		= 14,
	CS_R_SET_INVITE_MESSAGE_BLOCK	= 17,
	CS_R_GET_INVITE_MESSAGE_LOG		= 18,
	CS_S_ENFORCE_LOGOUT				= 19,
	CS_S_GET_EVENTAWARDINFO			= 20,
	CS_R_UPDATE_ROLLBOOK			= 21,
	CS_R_WITHDRAW_GAME				= 22,
	CS_R_GET_MISSIONLIST			= 23,
	CS_R_SYNC_PROGRESSMISSION		= 24,
	CS_R_GET_SCRIPTINFO				= 25,
	CS_R_UPGRADE_BONUS_ABILITY		= 26,
	CS_S_UPDATE_GAMEINFO			= 27,
	CS_R_GET_TODAYMISSION			= 28,
	CS_R_GET_REVIEW_REWARD			= 29,
	CS_R_GET_WEEKRECORD				= 30,
}

/// <summary>
/// TCP client of the game server. A packet is the 16-byte little-endian header of HEDER_OFFSET
/// and then the body; SIZE holds the length of the body alone, header not counted, as
/// NetBridge.UserMessage reads it. FUNC_CODE, RESULT, ERROR_CODE and UID are sent as 0.
/// Connecting and receiving run on a background thread that only queues what it gets; Update
/// hands it on, on the main thread: OnConnect, OnConnectTimeout and OnError(int) go to
/// m_packetProcessObj by SendMessage, whole packets to m_networkManager.UserMessage, which sends
/// the body on to the recv_ handler.
/// </summary>
[Serializable]
public class NetworkProxy : MonoBehaviour
{
	public GameObject m_packetProcessObj;
	public NetBridge m_networkManager;
	/** Seconds a connect may take before OnConnectTimeout. */
	public float m_connectTimeout = 5f;
	
	private const int HEADER_SIZE = 16;
	
	private string m_ip;
	private int m_port;
	/** The current connection; what a closed one left in the queue is dropped in Update. */
	private Connection m_connection;
	private readonly Queue<Received> m_received = new Queue<Received>();
	
	private class Connection
	{
		public TcpClient mClient = new TcpClient();
		public NetworkStream mStream;
		public volatile bool mConnected;
		public volatile bool mClosed;
	}
	/** One thing received: a message for m_packetProcessObj, or, when mMessage is null, a whole packet (header + body) in mParam. */
	private class Received
	{
		public Connection mFrom;
		public string mMessage;
		public object mParam;
		public string mLog;
	}
	
	public virtual void Awake()
	{
		m_networkManager = GetComponent<NetBridge>();
		if (null == m_networkManager)
			m_networkManager = gameObject.AddComponent<NetBridge>();
		m_networkManager.connectNetwork = this;
	}
	
	public virtual void OnDestroy()
	{
		Disconnect();
	}
	
	/**
	 * Starts connecting; the outcome arrives through Update as OnConnect or OnConnectTimeout.
	 * A connect that fails before the timeout (refused, unknown host) is reported as a timeout too,
	 * but only once the timeout has passed, so PacketProcess's reconnect on OnConnectTimeout tries
	 * once per timeout rather than once a frame.
	 */
	public virtual void Connect(string ip, int port)
	{
		Disconnect();
		m_ip = ip;
		m_port = port;
		Connection conn = new Connection();
		m_connection = conn;
		int timeoutMs = (int)(m_connectTimeout * 1000);
		Thread thread = new Thread(() => Run(conn, ip, port, timeoutMs));
		thread.IsBackground = true;
		thread.Start();
	}
	
	/** Connects again to the last address given to Connect. */
	public virtual void Reconnect()
	{
		if (null == m_ip)
		{
			Debug.LogWarning("NetworkProxy.Reconnect: no address connected before");
			return;
		}
		Connect(m_ip, m_port);
	}
	
	public virtual void Disconnect()
	{
		Connection conn = m_connection;
		m_connection = null;
		if (null != conn)
			Close(conn);
	}
	
	/**
	 * Sends the header and then the first size bytes of data (data may be null when size is 0).
	 * Returns false when not connected or when the write fails.
	 */
	public virtual bool SendPacket(int protocolID, byte[] data, int size)
	{
		Connection conn = m_connection;
		if (null == conn || !conn.mConnected)
			return false;
		if (size < 0 || 0xFFFF < size)
		{
			Debug.LogError("NetworkProxy.SendPacket: body size " + size + " does not fit the header");
			return false;
		}
		byte[] packet = new byte[HEADER_SIZE + size];
		m_networkManager.reverseIntToByte2(packet, size, (int)HEDER_OFFSET.SIZE);
		m_networkManager.reverseIntToByte2(packet, protocolID, (int)HEDER_OFFSET.MSG_CODE);
		if (0 < size)
			Buffer.BlockCopy(data, 0, packet, HEADER_SIZE, size);
		try
		{
			conn.mStream.Write(packet, 0, packet.Length);
		}
		catch (Exception e)
		{
			Debug.Log("NetworkProxy.SendPacket: " + e.Message);
			Close(conn);
			return false;
		}
		return true;
	}
	
	/** Hands on what was received, in order, on the main thread; it waits in the queue until PacketProcess has set m_packetProcessObj. */
	public virtual void Update()
	{
		if (null == m_packetProcessObj)
			return;
		while (true)
		{
			Received r;
			lock (m_received)
			{
				if (0 == m_received.Count)
					break;
				r = m_received.Dequeue();
			}
			// A handler may have disconnected or reconnected; what the old connection left is dropped.
			if (r.mFrom != m_connection)
				continue;
			if (null != r.mLog)
				Debug.Log(r.mLog);
			if (null == r.mMessage)
				m_networkManager.UserMessage((byte[])r.mParam);
			else if (null == r.mParam)
				m_packetProcessObj.SendMessage(r.mMessage);
			else
				m_packetProcessObj.SendMessage(r.mMessage, r.mParam);
		}
	}
	
	private void Enqueue(Connection conn, string message, object param, string log)
	{
		Received r = new Received();
		r.mFrom = conn;
		r.mMessage = message;
		r.mParam = param;
		r.mLog = log;
		lock (m_received)
		{
			m_received.Enqueue(r);
		}
	}
	
	private static void Close(Connection conn)
	{
		conn.mClosed = true;
		conn.mConnected = false;
		conn.mClient.Close();
	}
	
	/** Background thread: connects, then queues whole packets until the connection ends. */
	private void Run(Connection conn, string ip, int port, int timeoutMs)
	{
		DateTime start = DateTime.UtcNow;
		string failure = "timed out";
		bool connected = false;
		try
		{
			connected = conn.mClient.ConnectAsync(ip, port).Wait(timeoutMs);
		}
		catch (Exception e)
		{
			failure = (null != e.InnerException ? e.InnerException : e).Message;
		}
		if (!connected)
		{
			int left = timeoutMs - (int)(DateTime.UtcNow - start).TotalMilliseconds;
			if (0 < left)
				Thread.Sleep(left);
			if (!conn.mClosed)
			{
				Close(conn);
				Enqueue(conn, "OnConnectTimeout", null, "NetworkProxy: connect to " + ip + ":" + port + " failed: " + failure);
			}
			return;
		}
		// Closed by Disconnect or a new Connect while connecting: it ends quietly.
		try { conn.mStream = conn.mClient.GetStream(); }
		catch (ObjectDisposedException) { return; }
		conn.mConnected = true;
		Enqueue(conn, "OnConnect", null, null);
		
		byte[] header = new byte[HEADER_SIZE];
		string end = "closed by the server";
		try
		{
			while (ReadFully(conn.mStream, header, 0, HEADER_SIZE))
			{
				int size = m_networkManager.reverseByte2ToInt(header, (int)HEDER_OFFSET.SIZE);
				byte[] packet = new byte[HEADER_SIZE + size];
				Buffer.BlockCopy(header, 0, packet, 0, HEADER_SIZE);
				if (!ReadFully(conn.mStream, packet, HEADER_SIZE, size))
					break;
				Enqueue(conn, null, packet, null);
			}
		}
		catch (Exception e)
		{
			end = e.Message;
		}
		conn.mConnected = false;
		// A connection we closed ourselves ends quietly; one lost otherwise is reported.
		if (!conn.mClosed)
			Enqueue(conn, "OnError", (int)EErrorCode.eEC_UNKNOWN_SOCKET, "NetworkProxy: connection lost: " + end);
	}
	
	/** True once count bytes are read; false when the stream ends first. */
	private static bool ReadFully(Stream stream, byte[] buffer, int offset, int count)
	{
		while (0 < count)
		{
			int n = stream.Read(buffer, offset, count);
			if (n <= 0)
				return false;
			offset += n;
			count -= n;
		}
		return true;
	}
}
