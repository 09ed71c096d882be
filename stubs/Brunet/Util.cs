// Part of the stand-in of the Brunet overlay library (not served by any registry), written from
// the callers in Mono.EvmeTia.Core and LordaNix: Brunet.Util (byte blocks, the Adr wire
// serializer, the fuzzy timer, log switches, packet types, CRC-32).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace Brunet.Util
{
	/// <summary>Something that can be written into a byte array.</summary>
	public interface ICopyable
	{
		int Length { get; }
		int CopyTo(byte[] dest, int offset);
	}

	/// <summary>An immutable view on a part of a byte array.</summary>
	public class MemBlock : ICopyable
	{
		private readonly byte[] _buffer;
		private readonly int _offset;
		private readonly int _length;

		protected MemBlock(byte[] buffer, int offset, int length)
		{
			if (buffer == null)
				throw new ArgumentNullException("buffer");
			if (offset < 0 || length < 0 || offset + length > buffer.Length)
				throw new ArgumentOutOfRangeException("length");
			_buffer = buffer;
			_offset = offset;
			_length = length;
		}

		/// <summary>Wraps the array without copying; later changes to it show through.</summary>
		public static MemBlock Reference(byte[] data)
		{
			return new MemBlock(data, 0, data.Length);
		}

		public static MemBlock Reference(byte[] data, int offset, int length)
		{
			return new MemBlock(data, offset, length);
		}

		public static MemBlock Copy(byte[] data)
		{
			return Copy(data, 0, data.Length);
		}

		public static MemBlock Copy(byte[] data, int offset, int length)
		{
			var copy = new byte[length];
			Array.Copy(data, offset, copy, 0, length);
			return new MemBlock(copy, 0, length);
		}

		public static MemBlock Copy(ICopyable data)
		{
			var mb = data as MemBlock;
			if (mb != null)
				return mb;
			var copy = new byte[data.Length];
			data.CopyTo(copy, 0);
			return new MemBlock(copy, 0, copy.Length);
		}

		public static implicit operator MemBlock(byte[] data)
		{
			return data == null ? null : Reference(data);
		}

		public int Length { get { return _length; } }

		public byte this[int index]
		{
			get
			{
				if (index < 0 || index >= _length)
					throw new IndexOutOfRangeException();
				return _buffer[_offset + index];
			}
		}

		public int CopyTo(byte[] dest, int offset)
		{
			Array.Copy(_buffer, _offset, dest, offset, _length);
			return _length;
		}

		public MemBlock Slice(int offset)
		{
			return Slice(offset, _length - offset);
		}

		public MemBlock Slice(int offset, int length)
		{
			if (offset < 0 || length < 0 || offset + length > _length)
				throw new ArgumentOutOfRangeException("length");
			return new MemBlock(_buffer, _offset + offset, length);
		}

		/// <summary>A block with its own copy of the bytes.</summary>
		public object Clone()
		{
			return Copy(_buffer, _offset, _length);
		}

		public byte[] ToArray()
		{
			var result = new byte[_length];
			CopyTo(result, 0);
			return result;
		}

		public MemoryStream ToMemoryStream()
		{
			return new MemoryStream(_buffer, _offset, _length, false);
		}

		public override bool Equals(object obj)
		{
			var other = obj as MemBlock;
			if (other == null || other._length != _length)
				return false;
			for (int i = 0; i < _length; i++)
			{
				if (_buffer[_offset + i] != other._buffer[other._offset + i])
					return false;
			}
			return true;
		}

		public override int GetHashCode()
		{
			int hash = 17;
			for (int i = 0; i < _length; i++)
				hash = hash * 31 + _buffer[_offset + i];
			return hash;
		}

		public override string ToString()
		{
			return BitConverter.ToString(_buffer, _offset, _length);
		}
	}

	/// <summary>Several ICopyable one after the other.</summary>
	public class CopyList : ICopyable
	{
		private readonly ICopyable[] _parts;

		public CopyList(params ICopyable[] parts)
		{
			_parts = parts;
		}

		public int Length
		{
			get
			{
				int length = 0;
				foreach (var part in _parts)
				{
					if (part != null)
						length += part.Length;
				}
				return length;
			}
		}

		public int CopyTo(byte[] dest, int offset)
		{
			int written = 0;
			foreach (var part in _parts)
			{
				if (part != null)
					written += part.CopyTo(dest, offset + written);
			}
			return written;
		}
	}

	/// <summary>Writes and reads big-endian numbers in byte arrays.</summary>
	public static class NumberSerializer
	{
		public static void WriteInt(int value, byte[] dest, int offset)
		{
			dest[offset] = (byte)(value >> 24);
			dest[offset + 1] = (byte)(value >> 16);
			dest[offset + 2] = (byte)(value >> 8);
			dest[offset + 3] = (byte)value;
		}

		public static int ReadInt(byte[] src, int offset)
		{
			return (src[offset] << 24) | (src[offset + 1] << 16) | (src[offset + 2] << 8) | src[offset + 3];
		}

		public static int ReadInt(MemBlock src, int offset)
		{
			return (src[offset] << 24) | (src[offset + 1] << 16) | (src[offset + 2] << 8) | src[offset + 3];
		}
	}

	#region Packet types

	/// <summary>
	/// The type of a packet, written at its start: a number 1..31 as one byte, or a name as its
	/// characters followed by a zero byte.
	/// </summary>
	public class PType : ICopyable
	{
		/// <summary>The packet types the library itself uses.</summary>
		public static class Protocol
		{
			public static readonly PType Rpc = new PType(1);
			public static readonly PType Security = new PType(2);
		}

		private readonly byte[] _header;
		private readonly string _name;

		public PType(int number)
		{
			if (number < 1 || number > 31)
				throw new ArgumentOutOfRangeException("number", "A numbered PType is 1..31");
			_header = new[] { (byte)number };
			_name = number.ToString();
		}

		public PType(string name)
		{
			if (string.IsNullOrEmpty(name) || name[0] < 32)
				throw new ArgumentException("A named PType must start with a printable character", "name");
			var chars = Encoding.UTF8.GetBytes(name);
			_header = new byte[chars.Length + 1];
			Array.Copy(chars, _header, chars.Length);
			_name = name;
		}

		/// <summary>Reads the type at the start of a packet; the payload follows it.</summary>
		public static PType Parse(MemBlock packet, out MemBlock payload)
		{
			if (packet.Length == 0)
				throw new ParseException("Empty packet has no type");
			PType result;
			int headerLength;
			if (packet[0] < 32)
			{
				result = new PType(packet[0]);
				headerLength = 1;
			}
			else
			{
				int end = 0;
				while (end < packet.Length && packet[end] != 0)
					end++;
				if (end == packet.Length)
					throw new ParseException("Unterminated packet type");
				result = new PType(Encoding.UTF8.GetString(packet.Slice(0, end).ToArray()));
				headerLength = end + 1;
			}
			payload = packet.Slice(headerLength);
			return result;
		}

		public int Length { get { return _header.Length; } }

		public int CopyTo(byte[] dest, int offset)
		{
			Array.Copy(_header, 0, dest, offset, _header.Length);
			return _header.Length;
		}

		public override bool Equals(object obj)
		{
			var other = obj as PType;
			return other != null && other._name == _name;
		}

		public override int GetHashCode()
		{
			return _name.GetHashCode();
		}

		public override string ToString()
		{
			return _name;
		}
	}

	/// <summary>Names of packet types of optional protocols.</summary>
	public static class Protocol
	{
		public const string Dtls = "dtls";
	}

	#endregion

	#region Adr serialization

	/// <summary>An error that crosses the wire: a numeric code and a message.</summary>
	public class AdrException : Exception
	{
		public int Code { get; private set; }

		public AdrException(int code, string message) : base(message)
		{
			Code = code;
		}

		public AdrException(int code, Exception inner) : base(inner == null ? null : inner.Message, inner)
		{
			Code = code;
		}

		public override string ToString()
		{
			return string.Format("AdrException({0}): {1}", Code, base.ToString());
		}
	}

	public class ParseException : Exception
	{
		public ParseException(string message) : base(message) { }
		public ParseException(string message, Exception inner) : base(message, inner) { }
	}

	/// <summary>
	/// The wire serializer. Each value starts with a one-byte tag and carries its own length, so
	/// a stream of values needs no framing. Numbers are big-endian. Lists come back as ArrayList,
	/// dictionaries as Hashtable, exceptions as AdrException, MemBlock and other ICopyable as
	/// byte[].
	/// </summary>
	public static class AdrConverter
	{
		private const byte TagNull = (byte)'0';
		private const byte TagTrue = (byte)'T';
		private const byte TagFalse = (byte)'F';
		private const byte TagByte = (byte)'b';
		private const byte TagSByte = (byte)'y';
		private const byte TagShort = (byte)'h';
		private const byte TagUShort = (byte)'H';
		private const byte TagInt = (byte)'i';
		private const byte TagUInt = (byte)'I';
		private const byte TagLong = (byte)'l';
		private const byte TagULong = (byte)'L';
		private const byte TagFloat = (byte)'f';
		private const byte TagDouble = (byte)'d';
		private const byte TagString = (byte)'s';
		private const byte TagBytes = (byte)'a';
		private const byte TagList = (byte)'[';
		private const byte TagDict = (byte)'{';
		private const byte TagException = (byte)'x';

		public static void Serialize(object o, Stream s)
		{
			var w = new BinaryWriter(s, Encoding.UTF8, true);
			Write(o, w);
			w.Flush();
		}

		public static byte[] Serialize(object o)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(o, ms);
				return ms.ToArray();
			}
		}

		/// <summary>Reads the first value; bytes after it are ignored.</summary>
		public static object Deserialize(MemBlock data)
		{
			using (var ms = data.ToMemoryStream())
			{
				return Deserialize(ms);
			}
		}

		/// <summary>Reads exactly one value from the stream; throws EndOfStreamException if it ends first.</summary>
		public static object Deserialize(Stream s)
		{
			var r = new BinaryReader(s, Encoding.UTF8, true);
			return Read(r);
		}

		private static void WriteInt32(BinaryWriter w, int v)
		{
			w.Write((byte)(v >> 24)); w.Write((byte)(v >> 16)); w.Write((byte)(v >> 8)); w.Write((byte)v);
		}

		private static void WriteInt64(BinaryWriter w, long v)
		{
			WriteInt32(w, (int)(v >> 32));
			WriteInt32(w, (int)v);
		}

		private static void WriteString(BinaryWriter w, string v)
		{
			var bytes = Encoding.UTF8.GetBytes(v);
			WriteInt32(w, bytes.Length);
			w.Write(bytes);
		}

		private static void Write(object o, BinaryWriter w)
		{
			if (o == null)
			{
				w.Write(TagNull);
				return;
			}
			if (o is Enum)
				o = Convert.ChangeType(o, Enum.GetUnderlyingType(o.GetType()));
			switch (o)
			{
				case bool b: w.Write(b ? TagTrue : TagFalse); return;
				case byte b: w.Write(TagByte); w.Write(b); return;
				case sbyte b: w.Write(TagSByte); w.Write((byte)b); return;
				case short v: w.Write(TagShort); w.Write((byte)(v >> 8)); w.Write((byte)v); return;
				case ushort v: w.Write(TagUShort); w.Write((byte)(v >> 8)); w.Write((byte)v); return;
				case int v: w.Write(TagInt); WriteInt32(w, v); return;
				case uint v: w.Write(TagUInt); WriteInt32(w, (int)v); return;
				case long v: w.Write(TagLong); WriteInt64(w, v); return;
				case ulong v: w.Write(TagULong); WriteInt64(w, (long)v); return;
				case float v: w.Write(TagFloat); WriteInt32(w, BitConverter.SingleToInt32Bits(v)); return;
				case double v: w.Write(TagDouble); WriteInt64(w, BitConverter.DoubleToInt64Bits(v)); return;
				case string v: w.Write(TagString); WriteString(w, v); return;
				case byte[] v: w.Write(TagBytes); WriteInt32(w, v.Length); w.Write(v); return;
				case ICopyable v:
				{
					var bytes = new byte[v.Length];
					v.CopyTo(bytes, 0);
					w.Write(TagBytes); WriteInt32(w, bytes.Length); w.Write(bytes);
					return;
				}
				case Exception v:
				{
					var adr = v as AdrException;
					w.Write(TagException);
					WriteInt32(w, adr != null ? adr.Code : 0);
					WriteString(w, v.Message ?? "");
					return;
				}
				case IDictionary v:
				{
					w.Write(TagDict);
					WriteInt32(w, v.Count);
					foreach (DictionaryEntry e in v)
					{
						Write(e.Key, w);
						Write(e.Value, w);
					}
					return;
				}
				case IList v:
				{
					w.Write(TagList);
					WriteInt32(w, v.Count);
					foreach (var item in v)
						Write(item, w);
					return;
				}
				case IEnumerable v:
				{
					var items = new ArrayList();
					foreach (var item in v)
						items.Add(item);
					Write(items, w);
					return;
				}
			}
			throw new ArgumentException("AdrConverter cannot serialize a " + o.GetType());
		}

		private static byte ReadByte(BinaryReader r)
		{
			int b = r.BaseStream.ReadByte();
			if (b < 0)
				throw new EndOfStreamException("Adr value is cut short");
			return (byte)b;
		}

		private static int ReadInt32(BinaryReader r)
		{
			return (ReadByte(r) << 24) | (ReadByte(r) << 16) | (ReadByte(r) << 8) | ReadByte(r);
		}

		private static long ReadInt64(BinaryReader r)
		{
			long high = (uint)ReadInt32(r);
			long low = (uint)ReadInt32(r);
			return (high << 32) | low;
		}

		private static byte[] ReadBytes(BinaryReader r, int count)
		{
			if (count < 0)
				throw new ParseException("Negative length in Adr data");
			var bytes = r.ReadBytes(count);
			if (bytes.Length != count)
				throw new EndOfStreamException("Adr value is cut short");
			return bytes;
		}

		private static object Read(BinaryReader r)
		{
			byte tag = ReadByte(r);
			switch (tag)
			{
				case TagNull: return null;
				case TagTrue: return true;
				case TagFalse: return false;
				case TagByte: return ReadByte(r);
				case TagSByte: return (sbyte)ReadByte(r);
				case TagShort: return (short)((ReadByte(r) << 8) | ReadByte(r));
				case TagUShort: return (ushort)((ReadByte(r) << 8) | ReadByte(r));
				case TagInt: return ReadInt32(r);
				case TagUInt: return (uint)ReadInt32(r);
				case TagLong: return ReadInt64(r);
				case TagULong: return (ulong)ReadInt64(r);
				case TagFloat: return BitConverter.Int32BitsToSingle(ReadInt32(r));
				case TagDouble: return BitConverter.Int64BitsToDouble(ReadInt64(r));
				case TagString: return Encoding.UTF8.GetString(ReadBytes(r, ReadInt32(r)));
				case TagBytes: return ReadBytes(r, ReadInt32(r));
				case TagException:
				{
					int code = ReadInt32(r);
					return new AdrException(code, Encoding.UTF8.GetString(ReadBytes(r, ReadInt32(r))));
				}
				case TagList:
				{
					int count = ReadInt32(r);
					var list = new ArrayList(Math.Max(0, Math.Min(count, 1024)));
					for (int i = 0; i < count; i++)
						list.Add(Read(r));
					return list;
				}
				case TagDict:
				{
					int count = ReadInt32(r);
					var dict = new Hashtable();
					for (int i = 0; i < count; i++)
					{
						var key = Read(r);
						dict[key] = Read(r);
					}
					return dict;
				}
			}
			throw new ParseException("Unknown Adr tag " + tag);
		}
	}

	/// <summary>An object in its Adr form, ready to be copied into a packet.</summary>
	public class AdrCopyable : ICopyable
	{
		private readonly byte[] _data;

		public AdrCopyable(object obj)
		{
			_data = AdrConverter.Serialize(obj);
		}

		public int Length { get { return _data.Length; } }

		public int CopyTo(byte[] dest, int offset)
		{
			Array.Copy(_data, 0, dest, offset, _data.Length);
			return _data.Length;
		}
	}

	#endregion

	/// <summary>CRC-32 (the IEEE polynomial, as in zip); a checksum can be continued block by block.</summary>
	public static class Crc32
	{
		private static readonly uint[] Table = MakeTable();

		private static uint[] MakeTable()
		{
			var table = new uint[256];
			for (uint n = 0; n < 256; n++)
			{
				uint c = n;
				for (int k = 0; k < 8; k++)
					c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
				table[n] = c;
			}
			return table;
		}

		/// <summary>Continues the checksum crc (0 to start) over buffer[offset..offset+length).</summary>
		public static uint ComputeChecksum(uint crc, byte[] buffer, int offset, int length)
		{
			uint c = crc ^ 0xFFFFFFFFu;
			for (int i = offset; i < offset + length; i++)
				c = Table[(c ^ buffer[i]) & 0xFF] ^ (c >> 8);
			return c ^ 0xFFFFFFFFu;
		}
	}

	#region Logging

	/// <summary>A named on/off log switch; off until someone turns it on.</summary>
	public class BooleanSwitch
	{
		public string DisplayName { get; private set; }
		public string Description { get; private set; }
		public bool Enabled { get; set; }

		public BooleanSwitch(string displayName, string description)
		{
			DisplayName = displayName;
			Description = description;
		}
	}

	/// <summary>The library's log: lines go to the standard error with a time stamp.</summary>
	public static class ProtocolLog
	{
		public static readonly BooleanSwitch Exceptions = new BooleanSwitch("Exceptions", "Exceptions");
		public static readonly BooleanSwitch Monitor = new BooleanSwitch("Monitor", "Node monitor");
		public static readonly BooleanSwitch LinkDebug = new BooleanSwitch("LinkDebug", "Linking");
		public static readonly BooleanSwitch Connections = new BooleanSwitch("Connections", "Connections");
		public static readonly BooleanSwitch Pathing = new BooleanSwitch("Pathing", "Pathing");
		public static readonly BooleanSwitch UdpEdge = new BooleanSwitch("UdpEdge", "Udp edges");
		public static readonly BooleanSwitch NatHandler = new BooleanSwitch("NatHandler", "Nat handler");
		public static readonly BooleanSwitch NodeLog = new BooleanSwitch("NodeLog", "Node");
		public static readonly BooleanSwitch SCO = new BooleanSwitch("SCO", "Shortcut connection overlord");
		public static readonly BooleanSwitch PolicyBasedCO = new BooleanSwitch("PolicyBasedCO", "Policy based connection overlord");
		public static readonly BooleanSwitch Security = new BooleanSwitch("Security", "Security");
		public static readonly BooleanSwitch SecurityExceptions = new BooleanSwitch("SecurityExceptions", "Security exceptions");

		private static readonly object _sync = new object();

		public static void Write(BooleanSwitch sw, string message)
		{
			lock (_sync)
			{
				Console.Error.WriteLine("{0:HH:mm:ss.fff} [{1}] {2}", DateTime.Now, sw == null ? "" : sw.DisplayName, message);
			}
		}

		public static void WriteIf(BooleanSwitch sw, string message)
		{
			if (sw != null && sw.Enabled)
				Write(sw, message);
		}
	}

	#endregion

	#region Timer

	/// <summary>A scheduled callback of the FuzzyTimer.</summary>
	public class FuzzyEvent
	{
		protected readonly Action<DateTime> _todo;
		protected Timer _timer;
		protected int _cancelled;

		internal FuzzyEvent(Action<DateTime> todo)
		{
			_todo = todo;
		}

		public bool IsCancelled { get { return _cancelled != 0; } }

		/// <summary>Stops the event; false if it was already cancelled (or a one-shot already ran).</summary>
		public virtual bool TryCancel()
		{
			if (Interlocked.Exchange(ref _cancelled, 1) != 0)
				return false;
			var timer = _timer;
			if (timer != null)
				timer.Dispose();
			return true;
		}

		internal void Start(int delay)
		{
			_timer = new Timer(_ => Fire(), null, Timeout.Infinite, Timeout.Infinite);
			_timer.Change(Math.Max(0, delay), Timeout.Infinite);
		}

		protected virtual void Fire()
		{
			if (Interlocked.Exchange(ref _cancelled, 1) != 0)
				return;
			_timer.Dispose();
			Run();
		}

		protected void Run()
		{
			try
			{
				_todo(DateTime.UtcNow);
			}
			catch (Exception e)
			{
				ProtocolLog.WriteIf(ProtocolLog.Exceptions, "FuzzyTimer callback failed: " + e);
			}
		}
	}

	/// <summary>A callback that runs every period until cancelled; runs never overlap.</summary>
	public class RepeatingFuzzyEvent : FuzzyEvent
	{
		private readonly int _period;

		internal RepeatingFuzzyEvent(Action<DateTime> todo, int period) : base(todo)
		{
			_period = Math.Max(1, period);
		}

		protected override void Fire()
		{
			if (_cancelled != 0)
				return;
			Run();
			lock (this)
			{
				if (_cancelled == 0)
				{
					try
					{
						_timer.Change(_period, Timeout.Infinite);
					}
					catch (ObjectDisposedException)
					{
					}
				}
			}
		}

		public override bool TryCancel()
		{
			lock (this)
			{
				return base.TryCancel();
			}
		}
	}

	/// <summary>Runs callbacks later on timer threads; the latency argument allows them to run a little late.</summary>
	public class FuzzyTimer
	{
		public static readonly FuzzyTimer Instance = new FuzzyTimer();

		public FuzzyEvent DoAfter(Action<DateTime> todo, int delay_ms, int latency_ms)
		{
			var fe = new FuzzyEvent(todo);
			fe.Start(delay_ms);
			return fe;
		}

		public FuzzyEvent DoEvery(Action<DateTime> todo, int period_ms, int latency_ms)
		{
			var fe = new RepeatingFuzzyEvent(todo, period_ms);
			fe.Start(period_ms);
			return fe;
		}
	}

	#endregion
}
