// Part of the stand-in of the Brunet overlay library (not served by any registry), written from
// the callers in Mono.EvmeTia.Core and LordaNix: the security layer (Brunet.Security.*).
// Traffic is not encrypted here: the overlords pass packets through unchanged; certificates
// are kept so that callers can read them, and a node's certificate can be replaced by the
// local RPC "Security.ReplaceCert".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using Brunet.Messaging;
using Brunet.Transport;
using Brunet.Util;
using Mono.Security.X509;

namespace Brunet.Security
{
	/// <summary>Decides whether a peer's certificate is acceptable.</summary>
	public interface ICertificateVerification
	{
		bool Verify(X509Certificate certificate, ISender sender);
	}

	/// <summary>Keeps the trusted CA certificates and the node's own signed certificate.</summary>
	public class CertificateHandler
	{
		protected readonly object _sync = new object();
		protected readonly List<X509Certificate> _cas = new List<X509Certificate>();
		protected readonly List<X509Certificate> _signed = new List<X509Certificate>();

		public string CertificateDirectory { get; private set; }
		public string LocalIdentifier { get; private set; }

		public CertificateHandler(string cert_dir, string local_id)
		{
			CertificateDirectory = cert_dir;
			LocalIdentifier = local_id;
		}

		public virtual bool AddCACertificate(X509Certificate cert)
		{
			lock (_sync)
			{
				_cas.Add(cert);
			}
			return true;
		}

		/// <summary>Adds a certificate of this node; the last one added is the default.</summary>
		public virtual bool AddSignedCertificate(X509Certificate cert)
		{
			lock (_sync)
			{
				_signed.Add(cert);
			}
			return true;
		}

		public X509Certificate DefaultCertificate
		{
			get
			{
				lock (_sync)
				{
					return _signed.Count == 0 ? null : _signed[_signed.Count - 1];
				}
			}
		}
	}

	/// <summary>A certificate, read from its DER bytes.</summary>
	public class Certificate
	{
		public X509Certificate X509 { get; protected set; }

		public Certificate(byte[] der)
		{
			X509 = new X509Certificate(der);
		}

		protected Certificate()
		{
		}
	}

	/// <summary>Makes a certificate for a node address, signed by another certificate's key.</summary>
	public class CertificateMaker : Certificate
	{
		private readonly string _subject;
		private readonly RSA _public_key;
		private readonly string _node_address;

		public CertificateMaker(string country, string organization, string organizational_unit,
			string name, string email, RSACryptoServiceProvider public_key, string node_address)
		{
			_subject = string.Format("C={0}, O={1}, OU={2}, CN={3}, E={4}", country, organization,
				organizational_unit, name, email);
			_public_key = public_key;
			_node_address = node_address;
		}

		public string Subject { get { return _subject; } }

		/// <summary>Signs this certificate with the private key of signer (valid from now for a year).</summary>
		public Certificate Sign(Certificate signer, RSA private_key)
		{
			var maker = signer as CertificateMaker;
			var issuer = maker != null ? maker.Subject : signer.X509.SubjectName;
			var builder = new X509CertificateBuilder(3)
			{
				SerialNumber = Guid.NewGuid().ToByteArray(),
				IssuerName = issuer,
				SubjectName = _subject,
				NotBefore = DateTime.UtcNow.AddMinutes(-5),
				NotAfter = DateTime.UtcNow.AddYears(1),
				SubjectPublicKey = _public_key,
				Hash = "SHA1"
			};
			var alt_names = new Mono.Security.X509.Extensions.SubjectAltNameExtension(null, null, null,
				new[] { _node_address });
			builder.Extensions.Add(alt_names);
			return new Certificate(builder.Sign(private_key));
		}
	}

	/// <summary>
	/// The security layer of a node. Secured packets come in through HandleData and go on, as
	/// they are, to the subscriber (normally the node).
	/// </summary>
	public abstract class SecurityOverlord : IDataHandler, ISource
	{
		private readonly SimpleSource _source = new SimpleSource();

		public CertificateHandler CertificateHandler { get; protected set; }
		public RSACryptoServiceProvider PrivateKey { get; protected set; }

		protected SecurityOverlord(RSACryptoServiceProvider private_key, CertificateHandler ch)
		{
			PrivateKey = private_key;
			CertificateHandler = ch;
		}

		public virtual void HandleData(MemBlock b, ISender return_path, object state)
		{
			_source.Announce(b, return_path);
		}

		public void Subscribe(IDataHandler handler, object state)
		{
			_source.Subscribe(handler, state);
		}

		public void Unsubscribe(IDataHandler handler)
		{
			_source.Unsubscribe(handler);
		}

		/// <summary>Takes a new key and certificate for this node.</summary>
		public virtual void ReplaceCertificate(byte[] private_key, byte[] certificate)
		{
			var key = new RSACryptoServiceProvider();
			key.ImportCspBlob(private_key);
			PrivateKey = key;
			if (CertificateHandler != null)
				CertificateHandler.AddSignedCertificate(new X509Certificate(certificate));
		}
	}
}

namespace Brunet.Security.Dtls
{
	/// <summary>A certificate handler for the DTLS layer.</summary>
	public class OpenSslCertificateHandler : CertificateHandler
	{
		public OpenSslCertificateHandler(string cert_dir, string local_id) : base(cert_dir, local_id) { }
	}

	/// <summary>The DTLS security layer; packets pass through unchanged here.</summary>
	public class DtlsOverlord : SecurityOverlord
	{
		public PType PType { get; private set; }

		public DtlsOverlord(RSACryptoServiceProvider private_key, CertificateHandler ch, PType ptype)
			: base(private_key, ch)
		{
			PType = ptype;
		}
	}
}

namespace Brunet.Security.PeerSec
{
	/// <summary>Names of the default algorithms of secured links.</summary>
	public static class SecurityPolicy
	{
		public static string DefaultEncryptor = "Rijndael";
		public static string DefaultAuthenticator = "SHA1";
		public static bool DefaultPreExchangedKeys;

		public static void SetDefaultSecurityPolicy(string encryptor, string authenticator, bool pre_exchanged_keys)
		{
			DefaultEncryptor = encryptor;
			DefaultAuthenticator = authenticator;
			DefaultPreExchangedKeys = pre_exchanged_keys;
		}
	}

	/// <summary>
	/// The peer-to-peer security layer of a node. It serves the node's local RPC
	/// "Security.ReplaceCert(privateKey, certificate)".
	/// </summary>
	public class PeerSecOverlord : SecurityOverlord
	{
		public static readonly PType Security = new PType("s");

		public Node Node { get; private set; }
		public ReqrepManager Rrm { get; private set; }

		public PeerSecOverlord(Node node, RSACryptoServiceProvider private_key, CertificateHandler ch, ReqrepManager rrm)
			: base(private_key, ch)
		{
			Node = node;
			Rrm = rrm;
			if (node != null)
				node.Rpc.AddHandler("Security", new SecurityRpc(this));
		}

		/// <summary>The methods of the "Security" RPC prefix.</summary>
		public class SecurityRpc
		{
			private readonly SecurityOverlord _overlord;

			public SecurityRpc(SecurityOverlord overlord)
			{
				_overlord = overlord;
			}

			public bool ReplaceCert(byte[] private_key, byte[] certificate)
			{
				_overlord.ReplaceCertificate(private_key, certificate);
				return true;
			}
		}
	}
}

namespace Brunet.Security.PeerSec.Symphony
{
	/// <summary>The security layer of a structured node.</summary>
	public class SymphonySecurityOverlord : PeerSecOverlord
	{
		public SymphonySecurityOverlord(Node node, RSACryptoServiceProvider private_key, CertificateHandler ch, ReqrepManager rrm)
			: base(node, private_key, ch, rrm)
		{
		}
	}

	/// <summary>Checks of new edges.</summary>
	public static class EdgeVerify
	{
		/// <summary>
		/// Whether the peer may use the address. Links are not secured in this stand-in, so there
		/// is no certificate to look in and every peer is accepted.
		/// </summary>
		public static bool AddressInSubjectAltName(Node node, Edge edge, Address addr)
		{
			return true;
		}
	}
}

namespace Brunet.Security.Transport
{
	/// <summary>An edge listener whose links are secured by an overlord; here the links are those of the wrapped listener.</summary>
	public class SecureEdgeListener : EdgeListener
	{
		public EdgeListener WrappedEdgeListener { get; private set; }
		public SecurityOverlord SecurityOverlord { get; private set; }

		public SecureEdgeListener(EdgeListener el, SecurityOverlord so)
		{
			WrappedEdgeListener = el;
			SecurityOverlord = so;
		}

		public override IEnumerable<TransportAddress> LocalTAs
		{
			get { return WrappedEdgeListener.LocalTAs; }
		}

		public override void Start(Node node)
		{
			WrappedEdgeListener.Start(node);
		}

		public override void Stop()
		{
			WrappedEdgeListener.Stop();
		}

		public override void RefreshLocalTAs(IEnumerable ips)
		{
			WrappedEdgeListener.RefreshLocalTAs(ips);
		}
	}
}

namespace Brunet.Services.Coordinate
{
	/// <summary>Network coordinates; not measured in this stand-in.</summary>
	public class NCService
	{
		public Node Node { get; private set; }
		public string Checkpoint { get; private set; }

		public NCService(Node node, string checkpoint)
		{
			Node = node;
			Checkpoint = checkpoint;
		}
	}

	/// <summary>Chooses shortcuts by network coordinates; unused by the star routing.</summary>
	public class VivaldiTargetSelector : Brunet.Symphony.TargetSelector
	{
		public VivaldiTargetSelector(Node node, NCService ncservice)
		{
		}
	}

	/// <summary>Chooses relays by network coordinates; no relays are made here.</summary>
	public class NCRelayOverlap : Brunet.Relay.IRelayOverlap
	{
		public NCRelayOverlap(NCService ncservice)
		{
		}
	}
}

namespace Brunet.Services.Dht
{
	/// <summary>A distributed hash table.</summary>
	public interface IDht
	{
	}

	/// <summary>A proxy that keeps DHT entries alive.</summary>
	public class RpcDhtProxy
	{
	}

	/// <summary>Serves the node's share of the DHT; the star overlay keeps no table, so it serves nothing.</summary>
	public class TableServer
	{
		public TableServer(Node node)
		{
		}
	}
}

namespace Brunet.Relay
{
	/// <summary>Picks the nodes to relay through.</summary>
	public interface IRelayOverlap
	{
	}

	public class SimpleRelayOverlap : IRelayOverlap
	{
	}

	/// <summary>Links relayed through other nodes; not needed by the star routing, so it listens to nothing.</summary>
	public class RelayEdgeListener : EdgeListener
	{
		public RelayEdgeListener(Node node, IRelayOverlap overlap)
		{
		}

		public override void Start(Node node)
		{
		}

		public override void Stop()
		{
		}
	}
}
