// Part of the stand-in of the Brunet overlay library (not served by any registry), written from
// the callers in LordaNix: node addresses (Brunet) and the structured node with its senders
// (Brunet.Symphony).
using System;
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text;
using Brunet.Connections;
using Brunet.Messaging;
using Brunet.Util;

namespace Brunet
{
	/// <summary>
	/// A node address: 20 bytes, written "brunet:node:" and 32 base-32 characters. The low four
	/// bits of the last byte are the address class (0 for AHAddress). Equal bytes, equal address.
	/// </summary>
	public abstract class Address
	{
		public const int MemSize = 20;
		public const string Prefix = "brunet:node:";

		private readonly byte[] _bytes;

		protected Address(MemBlock bytes)
		{
			if (bytes == null || bytes.Length != MemSize)
				throw new ParseException("An address is " + MemSize + " bytes");
			_bytes = bytes.ToArray();
		}

		public static int ClassOf(MemBlock bytes)
		{
			return bytes[bytes.Length - 1] & 0x0F;
		}

		public virtual int Class
		{
			get { return _bytes[MemSize - 1] & 0x0F; }
		}

		public override bool Equals(object obj)
		{
			var other = obj as Address;
			if (other == null)
				return false;
			for (int i = 0; i < MemSize; i++)
			{
				if (_bytes[i] != other._bytes[i])
					return false;
			}
			return true;
		}

		public override int GetHashCode()
		{
			return BitConverter.ToInt32(_bytes, 0);
		}

		public override string ToString()
		{
			return Prefix + Base32.Encode(_bytes);
		}
	}

	/// <summary>Reads addresses from their strings.</summary>
	public static class AddressParser
	{
		private static readonly ConcurrentDictionary<int, Func<MemBlock, Address>> _factories =
			new ConcurrentDictionary<int, Func<MemBlock, Address>>();

		/// <summary>Makes Parse build addresses of the class with factory (used for the classes not defined here).</summary>
		public static void Register(int address_class, Func<MemBlock, Address> factory)
		{
			_factories[address_class] = factory;
		}

		/// <summary>Throws ParseException if s is not an address.</summary>
		public static Address Parse(string s)
		{
			if (s == null || !s.StartsWith(Address.Prefix, StringComparison.Ordinal))
				throw new ParseException("Not an address: " + s);
			byte[] bytes;
			try
			{
				bytes = Base32.Decode(s.Substring(Address.Prefix.Length));
			}
			catch (FormatException e)
			{
				throw new ParseException("Not an address: " + s, e);
			}
			if (bytes.Length != Address.MemSize)
				throw new ParseException("Not an address: " + s);
			return Parse(MemBlock.Reference(bytes));
		}

		/// <summary>The address of these 20 bytes, of the class the bytes say.</summary>
		public static Address Parse(MemBlock mb)
		{
			if (mb == null || mb.Length != Address.MemSize)
				throw new ParseException("An address is " + Address.MemSize + " bytes");
			int cls = Address.ClassOf(mb);
			Func<MemBlock, Address> factory;
			if (_factories.TryGetValue(cls, out factory))
				return factory(mb);
			if (cls == 0)
				return new Brunet.Symphony.AHAddress(mb);
			return new ClassAddress(mb);
		}

		/// <summary>An address of a class nobody registered.</summary>
		private sealed class ClassAddress : Address
		{
			public ClassAddress(MemBlock bytes) : base(bytes) { }
		}
	}

	/// <summary>RFC 4648 base 32, without padding.</summary>
	internal static class Base32
	{
		private const string Alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567";

		public static string Encode(byte[] data)
		{
			var sb = new StringBuilder((data.Length * 8 + 4) / 5);
			int buffer = 0, bits = 0;
			foreach (var b in data)
			{
				buffer = (buffer << 8) | b;
				bits += 8;
				while (bits >= 5)
				{
					sb.Append(Alphabet[(buffer >> (bits - 5)) & 31]);
					bits -= 5;
				}
			}
			if (bits > 0)
				sb.Append(Alphabet[(buffer << (5 - bits)) & 31]);
			return sb.ToString();
		}

		public static byte[] Decode(string text)
		{
			var result = new byte[text.Length * 5 / 8];
			int buffer = 0, bits = 0, n = 0;
			foreach (var c in text.ToUpperInvariant())
			{
				int v = Alphabet.IndexOf(c);
				if (v < 0)
					throw new FormatException("Not a base-32 character: " + c);
				buffer = (buffer << 5) | v;
				bits += 5;
				if (bits >= 8)
				{
					if (n < result.Length)
						result[n++] = (byte)(buffer >> (bits - 8));
					bits -= 8;
				}
			}
			return result;
		}
	}
}

namespace Brunet.Symphony
{
	/// <summary>The address of a structured node (class 0).</summary>
	public class AHAddress : Address
	{
		public AHAddress(MemBlock bytes) : base(bytes)
		{
			if (ClassOf(bytes) != 0)
				throw new ParseException("Not an AHAddress (class " + ClassOf(bytes) + ")");
		}

		/// <summary>A new random address.</summary>
		public AHAddress(RandomNumberGenerator rng) : this(RandomBytes(rng))
		{
		}

		private static MemBlock RandomBytes(RandomNumberGenerator rng)
		{
			var bytes = new byte[MemSize];
			rng.GetBytes(bytes);
			bytes[MemSize - 1] &= 0xF0;
			return MemBlock.Reference(bytes);
		}
	}

	/// <summary>Chooses shortcut targets; nothing here uses one.</summary>
	public abstract class TargetSelector
	{
	}

	/// <summary>Keeps shortcut connections; the star routing needs none, so it only holds its selector.</summary>
	public class StructuredShortcutConnectionOverlord : ConnectionOverlord
	{
		public TargetSelector TargetSelector { get; set; }
	}

	/// <summary>The node of the structured overlay.</summary>
	public class StructuredNode : Node
	{
		public StructuredShortcutConnectionOverlord Ssco { get; private set; }

		public StructuredNode(Address address, string realm) : base(address, realm)
		{
			Ssco = new StructuredShortcutConnectionOverlord();
			AddConnectionOverlord(Ssco);
		}
	}

	/// <summary>Sends to the node with the address Destination, through the node's links.</summary>
	public class AHSender : ISender
	{
		public Node Node { get; private set; }
		public Address Destination { get; private set; }

		public AHSender(Node node, Address destination)
		{
			if (node == null || destination == null)
				throw new ArgumentNullException(node == null ? "node" : "destination");
			Node = node;
			Destination = destination;
		}

		public virtual void Send(ICopyable data)
		{
			Node.SendTo(Destination, data);
		}

		public override bool Equals(object obj)
		{
			var other = obj as AHSender;
			return other != null && other.GetType() == GetType() && other.Node == Node && other.Destination.Equals(Destination);
		}

		public override int GetHashCode()
		{
			return Destination.GetHashCode();
		}

		public override string ToString()
		{
			return GetType().Name + "(" + Destination + ")";
		}
	}

	/// <summary>An AHSender that reaches exactly the node with the address, or nobody.</summary>
	public class AHExactSender : AHSender
	{
		public AHExactSender(Node node, Address destination) : base(node, destination)
		{
		}
	}
}
