using CookComputing.XmlRpc;
using lanleLor.Ip.IPRS30.Interfaces;
using System;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace lanleLor.Ip.Devices.FirmwareUpdaters
{
    internal class SimulatedFirmwareOperations : IFirmwareOperations, IXmlRpcProxy
    {
        #region Public Methods
        public event XmlRpcRequestEventHandler RequestEvent;
        public event XmlRpcResponseEventHandler ResponseEvent;

        public string[] SystemListMethods()
        {
            throw new NotImplementedException();
        }

        public object[] SystemMethodSignature(string MethodName)
        {
            throw new NotImplementedException();
        }

        public string SystemMethodHelp(string MethodName)
        {
            throw new NotImplementedException();
        }

        public bool AllowAutoRedirect
        {
            get;
            set;
        }

        public X509CertificateCollection ClientCertificates
        {
            get;
        }

        public string ConnectionGroupName
        {
            get;
            set;
        }

        public CookieContainer CookieContainer
        {
            get;
        }

        public ICredentials Credentials
        {
            get;
            set;
        }

        public bool EnableCompression
        {
            get;
            set;
        }

        public bool Expect100Continue
        {
            get;
            set;
        }

        public WebHeaderCollection Headers
        {
            get;
        }

        public Guid Id
        {
            get;
        }

        public int Indentation
        {
            get;
            set;
        }

        public bool KeepAlive
        {
            get;
            set;
        }

        public XmlRpcNonStandard NonStandard
        {
            get;
            set;
        }

        public Boolean PreAuthenticate
        {
            get;
            set;
        }

        public Version ProtocolVersion
        {
            get;
            set;
        }

        public IWebProxy Proxy
        {
            get;
            set;
        }

        public CookieCollection ResponseCookies
        {
            get;
        }

        public WebHeaderCollection ResponseHeaders
        {
            get;
        }

        public int Timeout
        {
            get;
            set;
        }

        public String Url
        {
            get;
            set;
        }

        public Boolean UseEmptyParamsTag
        {
            get;
            set;
        }

        public Boolean UseIndentation
        {
            get;
            set;
        }

        public Boolean UseIntTag
        {
            get;
            set;
        }

        public Boolean UseStringTag
        {
            get;
            set;
        }

        public string UserAgent
        {
            get;
            set;
        }

        public Encoding XmlEncoding
        {
            get;
            set;
        }

        public string XmlRpcMethod
        {
            get;
            set;
        }

        /// <summary>
        /// Requests the start of the firmware update. Sends the IP address and port of the FWU notification HTTP server to the device to which to send notifications.
        /// </summary>
        /// <param name="sessionId">Identifies the current firmware update session. MUST be a random number in the range of <see cref="int.MinValue"/> to <see cref="int.MaxValue"/>.</param>
        /// <param name="ipAddress">Contains the IP address of the host where to send firmware update notifications.</param>
        /// <param name="port">Contains the port of the host where to send firmware update notifications.</param>
        public int StartUpdate(int sessionId, string ipAddress, int port)
        {
            _updateLogRequestCounter = 0;
            return 0;
        }

        /// <summary>
        /// Transfers a new firmware to the RSE IP-Module in data chunks.
        /// </summary>
        /// <param name="sessiondId">Identifies the current firmware update session. Needs to be identical to the id used in the "StartUpdate" method call.</param>
        /// <param name="endOfTransfer">Must be 0 (zero) for every transfer except for the last one (set to 1).</param>
        /// <param name="seqCount">Used to control correct sequencing of the firmware upload. Must range from 1-n where n is equal to the total number of calls to this method that will be part of the transfer. First transfer must always be 1.</param>
        /// <param name="data">Contains a chunk of the firmware file. Due to data limitations of XML-RPC over http doc/lit the maximum size of a chunk is calculated by the following formula: 4096 (Latest Updated: does not apply anymore as newly generated WSDL files have been in use since revision 1.5.0) (Original value: 2048) - overhead + 4096 * (n-1). First chunk will be < 4096 (Original value: 2048); all subsequent ones have a maximum size of 4096 (Original value: 2048).</param>
        public int TransferFile(int sessiondId, bool endOfTransfer, int seqCount, byte[] data)
        {
            return 0;
        }

        /// <summary>
        /// Cancels an ongoing firmware update. This allows to break out of a firmware transfer without the end-of-transfer flag.
        /// </summary>
        public int CancelUpdate()
        {
            _updateLogRequestCounter = 0;
            return 0;
        }

        /// <summary>
        /// Retrieves the status log of the most recent firmware update. The output can be used by a PC tool to show the progress of the update or to determine the reason for a failure.
        /// </summary>
        public string GetLastUpdateLog()
        {
            try
            {
                var lines = UpdateLog.Split(new[] { Environment.NewLine }, StringSplitOptions.None);

                return string.Join(Environment.NewLine, lines.Take(_updateLogRequestCounter + 3));
            }
            finally
            {
                _updateLogRequestCounter++;
            }
        }

        public int[] GetEcuFwVersion()
        {
            return new int[] { 1, 0, 0 };
        }

        public string GetIpCpuFwVersion()
        {
            return "1.0.0";
        }
        #endregion

        #region Private Fields
        private static int _updateLogRequestCounter;
        private const string UpdateLog =
            "<Thu_Jan__1_00_15_43_1970_>\r\n" +
            "<Thu_Jan__1_04_41_53_1970_>\t<1188647619>\t<0>\t<1>\t<6>\t<0>\t<Starting_update>\r\n" +
            "<Thu_Jan__1_04_45_40_1970_>\t<1188647619>\t<1>\t<2>\t<6>\t<0>\t<Copy_firmware_to_ipr>\r\n" +
            "<Thu_Jan__1_04_49_46_1970_>\t<1188647619>\t<2>\t<3>\t<6>\t<0>\t<Checking_fwu_archive>\r\n" +
            "<Thu_Jan__1_04_58_10_1970_>\t<1188647619>\t<21>\t<4>\t<6>\t<0>\t<Writing_Ip-cpu_update_to_flash>\r\n" +
            "<Thu_Jan__1_04_58_11_1970_>\t<1188647619>\t<22>\t<5>\t<6>\t<0>\t<Restarting_IP-CPU>";
        #endregion


    }
}
