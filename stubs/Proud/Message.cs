// Replaces the RMI library (Nettention.Proud): the message buffer and the marshaler for the scalar types.
using System;
using System.Collections.Generic;
using System.IO;

namespace Nettention.Proud
{
	public class FastArray<T> : List<T>
	{
	}

	public class ByteArray : FastArray<byte>
	{
	}

	// Values are written at the end and read from ReadOffset; a read past the end returns false and consumes nothing.
	public class Message
	{
		readonly MemoryStream _ms = new MemoryStream();
		readonly BinaryWriter _w;
		readonly BinaryReader _r;

		public int ReadOffset;
		public int Length { get { return (int)_ms.Length; } }

		public Message()
		{
			_w = new BinaryWriter(_ms);
			_r = new BinaryReader(_ms);
		}

		public Message(byte[] data) : this()
		{
			_ms.Write(data, 0, data.Length);
		}

		internal byte[] ToArray() { return _ms.ToArray(); }

		void Put(Action<BinaryWriter> write)
		{
			_ms.Position = _ms.Length;
			write(_w);
		}

		bool Get<T>(Func<BinaryReader, T> read, ref T v)
		{
			_ms.Position = ReadOffset;
			try
			{
				v = read(_r);
			}
			catch (EndOfStreamException)
			{
				return false;
			}
			ReadOffset = (int)_ms.Position;
			return true;
		}

		static byte[] Bytes(BinaryReader r, int n)
		{
			byte[] b = n < 0 ? null : r.ReadBytes(n);
			if (b == null || b.Length < n)
				throw new EndOfStreamException();
			return b;
		}

		public void Write(bool v) { Put(w => w.Write(v)); }
		public void Write(byte v) { Put(w => w.Write(v)); }
		public void Write(short v) { Put(w => w.Write(v)); }
		public void Write(int v) { Put(w => w.Write(v)); }
		public void Write(long v) { Put(w => w.Write(v)); }
		public void Write(float v) { Put(w => w.Write(v)); }
		public void Write(double v) { Put(w => w.Write(v)); }
		public void Write(string v) { Put(w => w.Write(v ?? string.Empty)); }
		public void Write(Guid v) { Put(w => w.Write(v.ToByteArray())); }
		public void Write(RmiID v) { Write((int)v); }
		public void Write(ByteArray v)
		{
			WriteScalar(v.Count);
			Put(w => w.Write(v.ToArray()));
		}
		public void WriteScalar(int v) { Put(w => w.Write7BitEncodedInt(v)); }

		public bool Read(ref bool v) { return Get(r => r.ReadBoolean(), ref v); }
		public bool Read(ref byte v) { return Get(r => r.ReadByte(), ref v); }
		public bool Read(ref short v) { return Get(r => r.ReadInt16(), ref v); }
		public bool Read(out int v) { v = 0; return Get(r => r.ReadInt32(), ref v); }
		public bool Read(out long v) { v = 0; return Get(r => r.ReadInt64(), ref v); }
		public bool Read(out float v) { v = 0; return Get(r => r.ReadSingle(), ref v); }
		public bool Read(out double v) { v = 0; return Get(r => r.ReadDouble(), ref v); }
		public bool Read(out string v) { v = string.Empty; return Get(r => r.ReadString(), ref v); }
		public bool Read(out Guid v) { v = Guid.Empty; return Get(r => new Guid(Bytes(r, 16)), ref v); }
		public bool Read(out RmiID v) { v = RmiID.RmiID_None; return Get(r => (RmiID)r.ReadInt32(), ref v); }
		public bool Read(out ByteArray v)
		{
			v = new ByteArray();
			byte[] b = null;
			if (!Get(r => Bytes(r, r.Read7BitEncodedInt()), ref b))
				return false;
			v.AddRange(b);
			return true;
		}
		public bool ReadScalar(ref int v) { return Get(r => r.Read7BitEncodedInt(), ref v); }
	}

	// Base of the game's own marshaler, which adds the records and arrays.
	public class Marshaler
	{
		public static void Write(Message msg, bool b) { msg.Write(b); }
		public static void Write(Message msg, byte b) { msg.Write(b); }
		public static void Write(Message msg, short b) { msg.Write(b); }
		public static void Write(Message msg, int b) { msg.Write(b); }
		public static void Write(Message msg, long b) { msg.Write(b); }
		public static void Write(Message msg, float b) { msg.Write(b); }
		public static void Write(Message msg, double b) { msg.Write(b); }
		public static void Write(Message msg, string b) { msg.Write(b); }
		public static void Write(Message msg, Guid b) { msg.Write(b); }
		public static void Write(Message msg, ByteArray b) { msg.Write(b); }

		public static bool Read(Message msg, out bool b) { b = false; return msg.Read(ref b); }
		public static bool Read(Message msg, out byte b) { b = 0; return msg.Read(ref b); }
		public static bool Read(Message msg, out short b) { b = 0; return msg.Read(ref b); }
		public static bool Read(Message msg, out int b) { return msg.Read(out b); }
		public static bool Read(Message msg, out long b) { return msg.Read(out b); }
		public static bool Read(Message msg, out float b) { return msg.Read(out b); }
		public static bool Read(Message msg, out double b) { return msg.Read(out b); }
		public static bool Read(Message msg, out string b) { return msg.Read(out b); }
		public static bool Read(Message msg, out Guid b) { return msg.Read(out b); }
		public static bool Read(Message msg, out ByteArray b) { return msg.Read(out b); }
	}
}
