using Brunet.Messaging;
using Brunet.Security;
using Mono.Security.X509;
using System;

namespace LordaNix.Cry
{
	/// <summary>
	/// This class implements ICertificateVerification which simply checks if the
	/// certificate is valid at present date and time
	/// </summary>
	public class CertificateDateVerification : ICertificateVerification
	{
		 public bool Verify(X509Certificate certificate, ISender sender)
		{
			// Read the clock once so both bounds are compared against the same instant.
			DateTime now=DateTime.UtcNow;
			// The start bound is inclusive and the end bound exclusive, so a certificate is
			// rejected at the exact instant it expires.
			return certificate.ValidFrom<=now && now<certificate.ValidUntil;
		}
	}
}
