using EvneZo.Interfaces;
using System.Net;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace EvneZo.Services
{
    /// <summary>
    /// Opens a PKCS#12 (.pfx/.p12) certificate with its private key.
    /// </summary>
    public sealed class CertificateService : ICertificateService
    {
        /// <summary>Null when the bytes are not a certificate or the password is wrong.</summary>
        public X509Certificate2? GetCertificate(byte[] certificate, string password)
        {
            try
            {
                return X509CertificateLoader.LoadPkcs12(certificate, password);
            }
            catch (CryptographicException)
            {
                return null;
            }
        }

        public X509Certificate2? GetCertificate(byte[] certificate, SecureString password)
        {
            return GetCertificate(certificate, new NetworkCredential(string.Empty, password).Password);
        }
    }
}
