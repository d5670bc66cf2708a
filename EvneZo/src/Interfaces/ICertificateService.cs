/*
 * Loads an X509 certificate from raw bytes and a password, given as a plain string or as a
 * SecureString; a null result means no certificate.
 */
using System.Security;
using System.Security.Cryptography.X509Certificates;

namespace EvneZo.Interfaces
{
    public interface ICertificateService
    {
        X509Certificate2? GetCertificate(byte[] certificate, string password);
        X509Certificate2? GetCertificate(byte[] certificate, SecureString password);
    }
}
