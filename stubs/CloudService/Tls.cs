// Part of the cloud-service stand-in: the identity side must be HTTPS, so the stand-in makes a
// self-signed localhost certificate at its first start (the key stays in a temp folder, never in
// the repository) and writes trust.pem beside it: the system roots plus this certificate, for
// SSL_CERT_FILE.
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace CloudService;

public static class Tls
{
    public static string DefaultDir => Path.Combine(Path.GetTempPath(), "evo-cloud-stub");

    public static X509Certificate2 LoadOrCreate(string dir)
    {
        Directory.CreateDirectory(dir);
        var certPath = Path.Combine(dir, "localhost.pem");
        var keyPath = Path.Combine(dir, "localhost.key");
        X509Certificate2? cert = null;
        if (File.Exists(certPath) && File.Exists(keyPath))
        {
            try
            {
                cert = X509Certificate2.CreateFromPemFile(certPath, keyPath);
                if (cert.NotAfter < DateTime.Now.AddDays(1)) cert = null;
            }
            catch (CryptographicException) { cert = null; }
        }
        if (cert == null)
        {
            using var rsa = RSA.Create(2048);
            var request = new CertificateRequest("CN=localhost", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            var san = new SubjectAlternativeNameBuilder();
            san.AddDnsName("localhost");
            san.AddIpAddress(System.Net.IPAddress.Loopback);
            san.AddIpAddress(System.Net.IPAddress.IPv6Loopback);
            request.CertificateExtensions.Add(san.Build());
            request.CertificateExtensions.Add(new X509BasicConstraintsExtension(false, false, 0, true));
            request.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.KeyEncipherment, true));
            request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension([new Oid("1.3.6.1.5.5.7.3.1")], false));
            cert = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1));
            File.WriteAllText(keyPath, rsa.ExportPkcs8PrivateKeyPem());
            if (!OperatingSystem.IsWindows()) File.SetUnixFileMode(keyPath, UnixFileMode.UserRead | UnixFileMode.UserWrite);
            File.WriteAllText(certPath, cert.ExportCertificatePem());
        }
        const string systemRoots = "/etc/ssl/certs/ca-certificates.crt";
        var roots = File.Exists(systemRoots) ? File.ReadAllText(systemRoots) : "";
        // Written aside and moved, so a reader never sees half a file.
        var part = Path.Combine(dir, $"trust.{Environment.ProcessId}.part");
        File.WriteAllText(part, roots + "\n" + cert.ExportCertificatePem() + "\n");
        File.Move(part, Path.Combine(dir, "trust.pem"), overwrite: true);
        return cert;
    }
}
