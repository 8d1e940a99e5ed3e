/*
 * Certificate handler for web requests that accepts a server certificate only when its bytes parse
 * as an X509 certificate, a chain can be built for it and it is issued for the host given to the
 * handler. Empty data or any exception returns false.
 */
using System.Security.Cryptography.X509Certificates;
using UnityEngine.Networking;
public class BypassCertificate : CertificateHandler
{
    private string host;

    public BypassCertificate(string host)
    {
        this.host = host;
    }

    protected override bool ValidateCertificate(byte[] certificateData)
    {
        if (certificateData == null || certificateData.Length == 0)
        {
            return false;
        }

        try
        {
            X509Certificate2 certificate = new X509Certificate2(certificateData);
            X509Chain chain = new X509Chain();
            return chain.Build(certificate) && certificate.MatchesHostname(host);
        }
        catch (System.Exception)
        {
            return false;
        }
    }
}
