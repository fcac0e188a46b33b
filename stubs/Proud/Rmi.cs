// Replaces the RMI library (Nettention.Proud): ids, contexts, summaries and the stub/proxy bases.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;

namespace Nettention.Proud
{
	public enum HostID { HostID_None = 0, HostID_Server = 1 }

	// The game adds its own ids as constants of this type.
	public enum RmiID { RmiID_None = 0 }

	public enum EncryptMode { EM_None }
	public enum CompressMode { CM_None }

	public enum ErrorType { Ok, Unexpected, TCPConnectFailure, ProtocolVersionMismatch, DisconnectFromRemote, InvalidPacketFormat }

	public class ErrorInfo
	{
		public ErrorType errorType;

		public ErrorInfo(ErrorType type) { errorType = type; }
	}

	public class RmiContext
	{
		public static readonly RmiContext ReliableSend = new RmiContext();

		public HostID sentFrom;
		public bool relayed;
		public object hostTag;
		public EncryptMode encryptMode;
		public CompressMode compressMode;
	}

	public class ReceivedMessage
	{
		public HostID RemoteHostID;
		public Message ReadOnlyMessage;
		public bool IsRelayed;
		public EncryptMode EncryptMode;
		public CompressMode CompressMode;
	}

	public class BeforeRmiSummary
	{
		public RmiID rmiID;
		public string rmiName;
		public HostID hostID;
		public object hostTag;
	}

	public class AfterRmiSummary : BeforeRmiSummary
	{
		public long elapsedTime;
	}

	public static class PreciseCurrentTime
	{
		static readonly Stopwatch _clock = Stopwatch.StartNew();

		public static long GetTimeMs() { return _clock.ElapsedMilliseconds; }
	}

	// What stubs and proxies are attached to: NetClient and NetServer. Events queued by the socket
	// threads run on the thread that calls FrameMove.
	public class RmiHost
	{
		public Action<ErrorInfo> WarningHandler;
		public Action<HostID, Exception> ExceptionHandler;

		readonly List<RmiStub> _stubs = new List<RmiStub>();
		readonly ConcurrentQueue<Action> _events = new ConcurrentQueue<Action>();

		public void AttachStub(RmiStub stub)
		{
			stub.core = this;
			_stubs.Add(stub);
		}

		public void AttachProxy(RmiProxy proxy) { proxy.core = this; }

		public void FrameMove()
		{
			Action a;
			while (_events.TryDequeue(out a))
				a();
		}

		public void PostCheckReadMessage(Message msg, string rmiName)
		{
			if (msg.ReadOffset != msg.Length)
				Warn(ErrorType.InvalidPacketFormat);
		}

		public void ShowNotImplementedRmiWarning(string rmiName) { Warn(ErrorType.Unexpected); }

		internal void Warn(ErrorType type)
		{
			if (WarningHandler != null)
				WarningHandler(new ErrorInfo(type));
		}

		internal void Post(Action a) { _events.Enqueue(a); }

		internal virtual bool Send(HostID remote, Message msg) { return false; }

		// Offers a received message to each attached stub until one takes it.
		internal void Deliver(HostID from, byte[] data)
		{
			ReceivedMessage pa = new ReceivedMessage { RemoteHostID = from, ReadOnlyMessage = new Message(data) };
			try
			{
				foreach (RmiStub stub in _stubs)
				{
					if (stub.ProcessReceivedMessage(pa, null))
						return;
				}
				Warn(ErrorType.Unexpected);
			}
			catch (Exception e)
			{
				if (ExceptionHandler == null)
					throw;
				ExceptionHandler(from, e);
			}
		}
	}

	public abstract class RmiStub
	{
		public delegate void BeforeRmiInvocationDelegate(BeforeRmiSummary summary);
		public delegate void AfterRmiInvocationDelegate(AfterRmiSummary summary);

		public RmiHost core = new RmiHost();
		public bool enableNotifyCallFromStub;
		public bool enableStubProfiling;
		public BeforeRmiInvocationDelegate BeforeRmiInvocation = delegate { };
		public AfterRmiInvocationDelegate AfterRmiInvocation = delegate { };

		public abstract RmiID[] GetRmiIDList { get; }

		public virtual bool ProcessReceivedMessage(ReceivedMessage pa, object hostTag) { return false; }

		public virtual void NotifyCallFromStub(RmiID rmiID, string rmiName, string args) { Console.WriteLine("[RMI] " + rmiName + "(" + args + ")"); }

		public void ShowUnknownHostIDWarning(HostID remote) { core.Warn(ErrorType.Unexpected); }
	}

	public abstract class RmiProxy
	{
		public RmiHost core;

		// The message already holds the rmi id and the arguments, as the stub reads them.
		protected bool RmiSend(HostID remote, RmiContext rmiContext, Message msg, string rmiName, RmiID rmiID)
		{
			// Only the host and the message reach Send, and the context, name and id are dropped.
			// ProudNet, by contrast, applies the context's send settings, such as encryption and
			// compression, when it sends.
			return core != null && core.Send(remote, msg);
		}
	}
}
