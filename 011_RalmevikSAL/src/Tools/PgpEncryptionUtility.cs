using System;
using System.IO;
using System.Linq;
using System.Text;
using Org.BouncyCastle.Bcpg;
using Org.BouncyCastle.Bcpg.OpenPgp;
using Org.BouncyCastle.Security;

namespace Ralmevik.SAL.Tools
{
    /// <summary>
    /// PGP-encrypts a value for the integration API's DDP_email header (the binary message in Base64)
    /// for the integration API's public key. The key is not part of the source: until one is set in
    /// PublicKey, Encrypt throws and the caller sends the request without the header.
    /// </summary>
    public static class PgpEncryptionUtility
    {
        /// <summary>
        /// The recipient's ASCII-armoured PGP public key ring.
        /// </summary>
        public static string PublicKey { get; set; }

        public static string Encrypt(string value)
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            if (string.IsNullOrEmpty(PublicKey)) throw new InvalidOperationException("No PGP public key is configured.");

            var key = ReadEncryptionKey(PublicKey);
            var data = Encoding.UTF8.GetBytes(value);

            using (var output = new MemoryStream())
            {
                var generator = new PgpEncryptedDataGenerator(SymmetricKeyAlgorithmTag.Aes256, true, new SecureRandom());
                generator.AddMethod(key);

                using (var encrypted = generator.Open(output, new byte[1 << 12]))
                {
                    var literal = new PgpLiteralDataGenerator();
                    using (var literalStream = literal.Open(encrypted, PgpLiteralData.Binary, PgpLiteralData.Console, data.Length, DateTime.UtcNow))
                    {
                        literalStream.Write(data, 0, data.Length);
                    }
                }

                // A header value is one line, so the binary message travels as Base64.
                return Convert.ToBase64String(output.ToArray());
            }
        }

        private static PgpPublicKey ReadEncryptionKey(string armoredKey)
        {
            using (var input = PgpUtilities.GetDecoderStream(new MemoryStream(Encoding.ASCII.GetBytes(armoredKey))))
            {
                var bundle = new PgpPublicKeyRingBundle(input);
                var key = bundle.GetKeyRings().Cast<PgpPublicKeyRing>()
                    .SelectMany(ring => ring.GetPublicKeys().Cast<PgpPublicKey>())
                    .FirstOrDefault(k => k.IsEncryptionKey);

                return key ?? throw new ArgumentException("The PGP public key ring holds no encryption key.");
            }
        }
    }
}
