/*
 * Builds the Authorization header value for HTTP Digest authentication from a server's
 * WWW-Authenticate challenge. Callers construct it with credentials, call CreateDigestInformation
 * with the challenge response headers, then call ComputeDigestHeader once per request. Realm,
 * nonce, qop, the hash variant, a client nonce and a request counter are stored in fields by the
 * first call and reused by every later header until the next challenge resets them.
 */
#region Using Directives

using System;
using System.Globalization;
using System.Net;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Selsatia.Common.Core.Extension;

#endregion

namespace Selsatia.Common.Net
{
    /// <summary>
    /// Digest negotiator class. Helps to authenticate against an server using Digest authentication.
    /// </summary>
    public sealed class DigestNegotiator
    {
        /// <summary>
        /// Hash algorithm types.
        /// </summary>
        private enum HashAlgorithm
        {
            MD5,
            /// <summary>
            /// MD5sess is the session variant, whose HA1 also folds in the server nonce and the
            /// client nonce.
            /// </summary>
            MD5sess
        }

        // Fields...
        private HashAlgorithm md5;
        /// <summary>
        /// Holds the passed NetworkCredential, or the first entry of a CredentialCache; it stays
        /// null when neither applies.
        /// </summary>
        private NetworkCredential credentials;
        private string realm;
        private string nonce;
        private string qop;
        private string cnonce;
        /// <summary>
        /// Nonce count, reset to 0 per challenge and incremented before each header, so the first
        /// header sends nc=00000001.
        /// </summary>
        private int nc;
        /// <summary>
        /// Enters HA2, so it must match the method of the request that carries the header.
        /// </summary>
        private string requestMethod = "GET";
        /// <summary>
        /// Stays false when the challenge has no stale attribute or its value does not parse as a
        /// boolean.
        /// </summary>
        private bool stale;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DigestNegotiator" /> class.
        /// </summary>
        public DigestNegotiator(ICredentials credentials)
        {
            if (credentials != null)
            {
                if (credentials is CredentialCache)
                {
                    // Only the first credential enumerated from the cache is used; an empty cache
                    // leaves the field null.
                    var enumerator = ((CredentialCache)credentials).GetEnumerator();
                    if (enumerator.MoveNext())
                    {
                        this.credentials = enumerator.Current as NetworkCredential;
                    }
                }
                else
                {
                    this.credentials = credentials as NetworkCredential;
                }
            }
            else
            {
                // With no credentials, an empty NetworkCredential is used, so username and
                // password are formatted as empty strings.
                this.credentials = new NetworkCredential();
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the request method.
        /// </summary>
        /// <value>The request method.</value>
        public string Method
        {
            get { return this.requestMethod; }
            set { this.requestMethod = value; }
        }

        /// <summary>
        /// Returns true if digest information needs to be supplied again.
        /// </summary>
        public bool IsStale
        {
            get
            {
                return this.stale;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Creates the digest information object.
        /// </summary>
        /// <param name="headers">The response headers containing the digest header value.</param>
        public void CreateDigestInformation(WebHeaderCollection headers)
        {
            // realm, nonce and qop are strict lookups, so a challenge lacking any of them throws
            // ArgumentException here.
            string digest = headers["WWW-Authenticate"];
            this.realm = this.GetDigestHeaderAttribute("realm", digest);
            this.nonce = this.GetDigestHeaderAttribute("nonce", digest);
            this.qop = this.GetDigestHeaderAttribute("qop", digest);
            this.md5 = this.GetMD5Algorithm(digest);
            bool.TryParse(this.GetDigestHeaderAttribute("stale", digest, false), out stale);

            Random rand = new Random();
            // A fresh client nonce per challenge, a decimal integer from 123400 to 9999998, reused
            // by every header until the next challenge.
            this.cnonce = rand.Next(123400, 9999999).ToString();
            this.nc = 0;
        }

        /// <summary>
        /// Computes the digest header.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <returns></returns>
        public string ComputeDigestHeader(Uri uri)
        {
            // Incremented first so the hashed nc and the nc sent in the header are the same value.
            this.nc++;

            string a1 = null;
            string a2 = null;
            string ha1 = null;
            string ha2 = null;
            string algo = null;

            switch (this.md5)
            {
                case HashAlgorithm.MD5:
                    algo = "MD5";
                    ha1 = this.ComputeMD5Hash(string.Format("{0}:{1}:{2}", this.credentials.UserName, this.realm, this.credentials.Password));
                    ha2 = this.ComputeMD5Hash(string.Format("{0}:{1}", this.requestMethod, uri.PathAndQuery));
                    // The response is MD5(HA1:nonce:nc:cnonce:qop:HA2), with nc zero-padded to
                    // eight digits, e.g. 3 becomes 00000003.
                    a1 = this.ComputeMD5Hash(string.Format("{0}:{1}:{2:00000000}:{3}:{4}:{5}", ha1, this.nonce, this.nc, this.cnonce, this.qop, ha2));
                    break;
                case HashAlgorithm.MD5sess:
                    algo = "MD5-sess";
                    var hua1 = this.ComputeMD5Hash(string.Format(CultureInfo.InvariantCulture, "{0}:{1}:{2}", this.credentials.UserName, this.realm, this.credentials.Password));
                    // Session HA1 is MD5(MD5(user:realm:password):nonce:cnonce); the response is
                    // then built from it exactly as in plain MD5.
                    ha1 = this.ComputeMD5Hash(string.Format(CultureInfo.InvariantCulture, "{0}:{1}:{2}", hua1, this.nonce, this.cnonce));
                    ha2 = this.ComputeMD5Hash(string.Format(CultureInfo.InvariantCulture, "{0}:{1}", this.requestMethod, uri.PathAndQuery));
                    var r = string.Format(CultureInfo.InvariantCulture, "{0}:{1:00000000}:{2}:{3}:{4}", this.nonce, this.nc, this.cnonce, this.qop, ha2);
                    a1 = this.ComputeMD5Hash(string.Format(CultureInfo.InvariantCulture, "{0}:{1}", ha1, r));
                    break;
            }

            // Raised when no branch of the switch produced a response hash.
            if (a1 == null)
            {
                throw new AuthenticationException("The digest header could not be generated.");
            }

            // uri and nc are written in the same form that was hashed, PathAndQuery and eight
            // zero-padded digits.
            return string.Format("Digest username=\"{0}\", realm=\"{1}\", nonce=\"{2}\", uri=\"{3}\", algorithm={4}, response=\"{5}\", qop={6}, nc={7:00000000}, cnonce=\"{8}\"", this.credentials.UserName, this.realm, this.nonce, uri.PathAndQuery, algo, a1, this.qop, this.nc, this.cnonce);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Gets the digest header attribute.
        /// </summary>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <param name="digestAuthHeader">The digest auth header.</param>
        /// <returns></returns>
        private string GetDigestHeaderAttribute(string attributeName, string digestAuthHeader, bool strict = true)
        {
            // Captures the value after name=, skipping an opening quote and stopping at the next
            // quote, so realm="files" yields files.
            var my_regex = new Regex(string.Format("{0}=[\"]?([^\"]*)[\"]?", attributeName));

            var match = my_regex.Match(digestAuthHeader);

            if (match.Success)
            {
                return match.Groups[1].Value;
            }

            if (strict)
            {
                throw new ArgumentException(string.Format("Header [{0}] not found.", attributeName));
            }
            return null;
        }

        /// <summary>
        /// Gets the MD5 algorithm.
        /// </summary>
        /// <param name="digestAuthHeader">The digest auth header.</param>
        /// <returns>The hash algorithm; MD5 when the server response does not specify one.</returns>
        private HashAlgorithm GetMD5Algorithm(string digestAuthHeader)
        {
            var my_regex = new Regex("algorithm=(?<algo>[^,]*)", RegexOptions.IgnoreCase);

            var match = my_regex.Match(digestAuthHeader);
            if (match.Success)
            {
                // The capture runs up to the next comma and is lowercased, so algorithm=MD5-sess
                // and algorithm="md5-sess" both select MD5sess.
                var algo = match.Result("${algo}").ToLower().Split(',')[0];
                if (algo == "md5" || algo == "\"md5\"")
                {
                    return HashAlgorithm.MD5;
                }
                if (algo == "md5-sess" || algo == "\"md5-sess\"")
                {
                    return HashAlgorithm.MD5sess;
                }
                // Any other algorithm name falls back to plain MD5.
                return HashAlgorithm.MD5;
            }

            return HashAlgorithm.MD5;
        }

        /// <summary>
        /// Computes the MD5 hash.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns></returns>
        private string ComputeMD5Hash(string input)
        {
            // Encodes the input as ASCII, hashes it with MD5Cng and returns the digest as a hex
            // string via the ComputeHashAsHexString extension.
            return input.ComputeHashAsHexString<MD5Cng>(Encoding.ASCII);
        }
        #endregion
    }
}
