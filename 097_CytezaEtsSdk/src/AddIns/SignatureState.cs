/*
 * Six outcomes: three for a hash check and three for a signature check, each valid, invalid or
 * absent.
 */
using System.Security.Cryptography;
using Cyteza.Ets.Common.Types.Exceptions;

namespace Cyteza.Ets.Sdk.AddIns
{
    internal enum SignatureState
    {
        HashFoundAndValid = 0,
        HashFoundAndInvalid = 1,
        NoHashFound = 2,
        SignatureFoundAndValid = 3,
        SignatureFoundAndInvalid = 4,
        NoSignatureFound = 5,
    }
}
