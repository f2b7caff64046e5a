// A stand-in for the game's server, written for this project; it is not the real server. It listens on
// 127.0.0.1 and speaks the protocol that the client's PacketProcess builds and parses: a 16-byte
// little-endian header (u16 SIZE = body length, u16 MSG_CODE = PROTOCOL_ID, the rest 0), then the body;
// every reply body starts with its i32 result. The answers come from the players' state (GameServer.cs).
//
//   dotnet run --project stubs/Server -- [PORT] [--state FILE] [--refill SECONDS] [--parent PID]
//     PORT      default: the port of the client's setting (MyInfo.gLoginServerPort: GAME_SERVER or 10001)
//     --state   keep the players in FILE (JSON, loaded at the start, written after every request)
//     --refill  seconds per coin refill (default the game's Define.COIN_REFRESH_TIME_SECOND)
//     --parent  stop when the process PID ends (the tests start the server this way)
// One line per request goes to standard output; `quit` on standard input (or Ctrl+C) stops it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

namespace GameServerStandIn
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			EngineHost.LogWriter = null;   // the game's own log lines (its tables load here) are not the server's; errors are printed
			int port = MyInfo.gLoginServerPort;
			string stateFile = null;
			int refill = Define.COIN_REFRESH_TIME_SECOND;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--state") stateFile = args[++i];
				else if (args[i] == "--refill") refill = int.Parse(args[++i]);
				else if (args[i] == "--parent") WatchParent(int.Parse(args[++i]));
				else if (args[i] == "-h" || args[i] == "--help")
				{
					Console.WriteLine("dotnet run --project stubs/Server -- [PORT] [--state FILE] [--refill SECONDS] [--parent PID]");
					return 0;
				}
				else port = int.Parse(args[i]);
			}
			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			try { listener.Start(); }
			catch (SocketException e)
			{
				Console.Error.WriteLine("game server stand-in: cannot listen on 127.0.0.1:" + port + ": " + e.Message);
				return 1;
			}
			GameServer server = new GameServer(stateFile, refill);
			Console.WriteLine("game server stand-in on 127.0.0.1:" + port + (stateFile != null ? ", state " + stateFile : ""));
			new Thread(() => Accept(listener, server)) { IsBackground = true }.Start();
			string line;
			while ((line = Console.ReadLine()) != "quit")
				if (line == null) Thread.Sleep(Timeout.Infinite);   // no console (started in the background): run until stopped
			return 0;
		}

		static void WatchParent(int pid)
		{
			Process parent = Process.GetProcessById(pid);
			new Thread(() => { parent.WaitForExit(); Environment.Exit(0); }) { IsBackground = true }.Start();
		}

		static void Accept(TcpListener listener, GameServer server)
		{
			while (true)
			{
				Session s = new Session { Client = listener.AcceptTcpClient() };
				s.Stream = s.Client.GetStream();
				new Thread(() => Serve(s, server)) { IsBackground = true }.Start();
			}
		}

		/// <summary>Reads whole packets and answers each one, until the client closes or is closed.</summary>
		static void Serve(Session s, GameServer server)
		{
			byte[] header = new byte[16];
			try
			{
				while (ReadFully(s.Stream, header))
				{
					byte[] body = new byte[BitConverter.ToUInt16(header, 0)];
					if (!ReadFully(s.Stream, body)) break;
					server.Receive(s, BitConverter.ToUInt16(header, 2), body);
				}
			}
			catch (IOException) { }
			catch (ObjectDisposedException) { }
			server.Closed(s);
			s.Client.Close();
		}

		static bool ReadFully(Stream stream, byte[] buffer)
		{
			for (int got = 0, n; got < buffer.Length; got += n)
				if ((n = stream.Read(buffer, got, buffer.Length - got)) <= 0) return false;
			return true;
		}
	}

	/// <summary>One client connection and the player it logged in as.</summary>
	public class Session
	{
		public TcpClient Client;
		public NetworkStream Stream;
		public Player Player;

		/// <summary>Writes one packet: the header (body length, packet id) and the body.</summary>
		public void Send(int id, byte[] body)
		{
			byte[] packet = new byte[16 + body.Length];
			BitConverter.GetBytes((ushort)body.Length).CopyTo(packet, 0);
			BitConverter.GetBytes((ushort)id).CopyTo(packet, 2);
			body.CopyTo(packet, 16);
			try { Stream.Write(packet, 0, packet.Length); }
			catch (IOException) { }
			catch (ObjectDisposedException) { }
		}
	}
}
