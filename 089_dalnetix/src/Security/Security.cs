namespace dalnetix.Security
{
    /// <summary>
    /// How a camera's HTTP server authenticates the client.
    /// </summary>
    public enum AuthenticationType
    {
        Anonymous = 0,
        Basic = 1,
        NTLM = 2,
        Negotiate = 3
    }

    /// <summary>
    /// Which TLS server certificates are accepted: the system's check (Default), any certificate,
    /// also self-signed ones (only chain errors are forgiven), or only the one whose fingerprint
    /// is pinned.
    /// </summary>
    public enum CertificatePolicy
    {
        Default = 0,
        AcceptSelfSigned = 1,
        Pin = 2,
        AcceptAny = 3
    }
}
