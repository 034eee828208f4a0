// Stand-in for the servers' TLS identities: a certificate authority made at start, and a leaf
// certificate issued on the fly for whatever host name a client asks for (SNI).
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Ralmevik.Backend
{
    /// <summary>
    /// The constructor makes a self-signed 2048-bit RSA root, valid from a day ago for two years.
    /// GetServerCertificate issues one leaf per trimmed, case-insensitive host name and caches it
    /// for later handshakes. A real server's certificate comes from a publicly trusted authority,
    /// so a client accepts these leaves only if it trusts the file WritePem writes.
    /// </summary>
    public sealed class CertificateAuthority : IDisposable
    {
        private readonly X509Certificate2 _root;
        private readonly RSA _rootKey;
        private readonly ConcurrentDictionary<string, X509Certificate2> _leaves = new ConcurrentDictionary<string, X509Certificate2>(StringComparer.OrdinalIgnoreCase);

        public CertificateAuthority()
        {
            _rootKey = RSA.Create(2048);
            var key = _rootKey;
            var request = new CertificateRequest("CN=Ralmevik Backend Test CA, O=Ralmevik Backend", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, true, 0, true));
            request.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.KeyCertSign | X509KeyUsageFlags.CrlSign, true));
            request.CertificateExtensions.Add(new X509SubjectKeyIdentifierExtension(request.PublicKey, false));
            var now = DateTimeOffset.UtcNow;
            _root = request.CreateSelfSigned(now.AddDays(-1), now.AddYears(2));
        }

        public X509Certificate2 Root => _root;

        /// <summary>Writes the CA certificate as PEM, the form SSL_CERT_FILE takes.</summary>
        public void WritePem(string path)
        {
            var folder = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
            File.WriteAllText(path, _root.ExportCertificatePem() + Environment.NewLine);
        }

        /// <summary>The certificate presented for a host; one is made the first time a host is asked.</summary>
        public X509Certificate2 GetServerCertificate(string hostName)
        {
            var host = string.IsNullOrWhiteSpace(hostName) ? "localhost" : hostName.Trim().TrimEnd('.');
            return _leaves.GetOrAdd(host, Issue);
        }

        private X509Certificate2 Issue(string host)
        {
            using var key = RSA.Create(2048);
            var request = new CertificateRequest("CN=" + host, key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            request.CertificateExtensions.Add(new X509BasicConstraintsExtension(false, false, 0, false));
            request.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.KeyEncipherment, true));
            request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
            var names = new SubjectAlternativeNameBuilder();
            if (IPAddress.TryParse(host, out var address))
            {
                names.AddIpAddress(address);
            }
            else
            {
                names.AddDnsName(host);
            }
            request.CertificateExtensions.Add(names.Build());
            request.CertificateExtensions.Add(X509AuthorityKeyIdentifierExtension.CreateFromCertificate(_root, true, false));

            var serial = RandomNumberGenerator.GetBytes(16);
            serial[0] &= 0x7F;
            var now = DateTimeOffset.UtcNow;
            var notAfter = now.AddYears(1) < _root.NotAfter ? now.AddYears(1) : new DateTimeOffset(_root.NotAfter.ToUniversalTime());
            using var issued = request.Create(_root, now.AddHours(-1), notAfter, serial);
            using var withKey = issued.CopyWithPrivateKey(key);
            // Round trip through PKCS#12 so the key is not tied to the disposed RSA object.
            return X509CertificateLoader.LoadPkcs12(withKey.Export(X509ContentType.Pkcs12), null);
        }

        public void Dispose()
        {
            foreach (var leaf in _leaves.Values)
            {
                leaf.Dispose();
            }
            _root.Dispose();
            _rootKey.Dispose();
        }
    }
}
