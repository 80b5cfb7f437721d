/*
 * Accepts the gateway's TLS certificate when it is valid, or when its only fault is an untrusted
 * root of a self-signed certificate (the gateway signs its own); any other fault refuses it.
 */
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace JaldeMex.Omega.Zigbee.Net
{
    public class ZigbeeCertificateValidation : IZigbeeCertificateValidation
    {
        public RemoteCertificateValidationCallback Callback => Validate;

        private static bool Validate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            if (sslPolicyErrors == SslPolicyErrors.None)
            {
                return true;
            }
            if (sslPolicyErrors != SslPolicyErrors.RemoteCertificateChainErrors || chain?.ChainStatus == null)
            {
                return false;
            }
            foreach (X509ChainStatus status in chain.ChainStatus)
            {
                bool selfSignedRoot = certificate.Subject == certificate.Issuer && status.Status == X509ChainStatusFlags.UntrustedRoot;
                if (!selfSignedRoot && status.Status != X509ChainStatusFlags.NoError)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
