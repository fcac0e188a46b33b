// Replaces the RMI library (Nettention.Proud): client and server over TCP. Each frame is an int length, then the bytes.
// Handshake: the client sends the 16 bytes of its protocol version; the server answers 1, or 0.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Nettention.Proud
{
	public class NetConnectionParam
	{
		public string serverIP;
		public ushort serverPort;
		public Guid protocolVersion;
	}

	class Link
	{
		public readonly TcpClient Tcp;
		BinaryReader _r;
		BinaryWriter _w;

		public Link(TcpClient tcp) { Tcp = tcp; }

		// Once the socket is connected.
		public Link Open()
		{
			_r = new BinaryReader(Tcp.GetStream());
			_w = new BinaryWriter(Tcp.GetStream());
			return this;
		}

		// Null when the link is gone.
		public byte[] ReadFrame()
		{
			try
			{
				int n = _r.ReadInt32();
				byte[] b = n < 0 ? null : _r.ReadBytes(n);
				return b != null && b.Length == n ? b : null;
			}
			catch (Exception e) when (e is IOException || e is ObjectDisposedException)
			{
				return null;
			}
		}

		public bool WriteFrame(byte[] b)
		{
			lock (_w)
			{
				try
				{
					_w.Write(b.Length);
					_w.Write(b);
					_w.Flush();
					return true;
				}
				catch (Exception e) when (e is IOException || e is ObjectDisposedException)
				{
					return false;
				}
			}
		}

		public void Close() { Tcp.Close(); }

		public static void Run(ThreadStart body) { new Thread(body) { IsBackground = true }.Start(); }
	}

	public class NetClient : RmiHost, IDisposable
	{
		public Action<ErrorInfo, ByteArray> JoinServerCompleteHandler;
		public Action<ErrorInfo> LeaveServerHandler;
		public Action<ErrorInfo> ErrorHandler;
		public Action<ErrorInfo> InformationHandler;
		public Action<HostID, RmiContext, ByteArray> ReceivedUserMessageHandler;

		Link _link;
		bool _joined;

		// Runs the connection on a socket thread; the result arrives through JoinServerCompleteHandler in FrameMove.
		public bool Connect(NetConnectionParam param)
		{
			Disconnect();
			Link link = _link = new Link(new TcpClient());
			string ip = param.serverIP;
			int port = param.serverPort;
			byte[] version = param.protocolVersion.ToByteArray();
			Link.Run(() => Session(link, ip, port, version));
			return true;
		}

		void Session(Link link, string ip, int port, byte[] version)
		{
			try
			{
				link.Tcp.Connect(ip, port);
				link.Open();
			}
			catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
			{
				link.Close();
				Post(() => Joined(link, ErrorType.TCPConnectFailure));
				return;
			}
			byte[] reply = link.WriteFrame(version) ? link.ReadFrame() : null;
			if (reply == null || reply.Length != 1 || reply[0] != 1)
			{
				link.Close();
				Post(() => Joined(link, reply == null ? ErrorType.TCPConnectFailure : ErrorType.ProtocolVersionMismatch));
				return;
			}
			Post(() => Joined(link, ErrorType.Ok));
			for (byte[] data; (data = link.ReadFrame()) != null; )
			{
				byte[] frame = data;
				Post(() => { if (_link == link) Deliver(HostID.HostID_Server, frame); });
			}
			Post(() => Left(link));
		}

		void Joined(Link link, ErrorType type)
		{
			if (link != _link)
				return;
			if (type != ErrorType.Ok)
				Disconnect();
			_joined = type == ErrorType.Ok;
			if (JoinServerCompleteHandler != null)
				JoinServerCompleteHandler(new ErrorInfo(type), new ByteArray());
		}

		void Left(Link link)
		{
			if (link != _link)
				return;
			bool joined = _joined;
			Disconnect();
			if (joined && LeaveServerHandler != null)
				LeaveServerHandler(new ErrorInfo(ErrorType.DisconnectFromRemote));
		}

		internal override bool Send(HostID remote, Message msg)
		{
			return _joined && _link.WriteFrame(msg.ToArray());
		}

		public void Disconnect()
		{
			if (_link != null)
				_link.Close();
			_link = null;
			_joined = false;
		}

		public void Dispose() { Disconnect(); }
	}

	// Listens on 127.0.0.1 for the server stand-in.
	public class NetServer : RmiHost, IDisposable
	{
		public Action<HostID> ClientJoinHandler;
		public Action<HostID> ClientLeaveHandler;

		TcpListener _listener;
		readonly ConcurrentDictionary<HostID, Link> _clients = new ConcurrentDictionary<HostID, Link>();
		int _lastHostID = 1000;

		// The bound port (useful when Start was given 0).
		public int Port { get; private set; }

		public void Start(int port, Guid protocolVersion)
		{
			_listener = new TcpListener(IPAddress.Loopback, port);
			_listener.Start();
			Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
			TcpListener listener = _listener;
			byte[] version = protocolVersion.ToByteArray();
			Link.Run(() =>
			{
				try
				{
					while (true)
					{
						Link link = new Link(listener.AcceptTcpClient()).Open();
						Link.Run(() => Session(link, version));
					}
				}
				catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
				{
				}
			});
		}

		void Session(Link link, byte[] version)
		{
			byte[] asked = link.ReadFrame();
			if (asked == null || !new ReadOnlySpan<byte>(asked).SequenceEqual(version))
			{
				link.WriteFrame(new byte[] { 0 });
				link.Close();
				return;
			}
			HostID id = (HostID)Interlocked.Increment(ref _lastHostID);
			_clients[id] = link;
			if (!link.WriteFrame(new byte[] { 1 }))
			{
				_clients.TryRemove(id, out link);
				return;
			}
			Post(() => { if (ClientJoinHandler != null) ClientJoinHandler(id); });
			for (byte[] data; (data = link.ReadFrame()) != null; )
			{
				byte[] frame = data;
				Post(() => Deliver(id, frame));
			}
			_clients.TryRemove(id, out link);
			Post(() => { if (ClientLeaveHandler != null) ClientLeaveHandler(id); });
		}

		internal override bool Send(HostID remote, Message msg)
		{
			Link link;
			return _clients.TryGetValue(remote, out link) && link.WriteFrame(msg.ToArray());
		}

		// Closes one client's connection; its leave is handled as any other.
		public bool CloseConnection(HostID clientHostID)
		{
			Link link;
			if (!_clients.TryGetValue(clientHostID, out link))
				return false;
			link.Close();
			return true;
		}

		public void Dispose() { Stop(); }

		// Stops listening and closes every client's connection; Start listens again.
		public void Stop()
		{
			if (_listener != null)
				_listener.Stop();
			_listener = null;
			foreach (Link link in _clients.Values)
				link.Close();
			_clients.Clear();
		}
	}
}
