/*
 * Supplies the callback that decides whether a server's TLS certificate is accepted.
 */
using System.Net.Security;

namespace JaldeMex.Omega.Zigbee.Net
{
    public interface IZigbeeCertificateValidation
    {
        RemoteCertificateValidationCallback Callback { get; }
    }
}
