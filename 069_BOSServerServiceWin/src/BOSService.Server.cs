using BOSServer;

namespace BOSServerServiceWin
{
    public partial class BOSService
    {
        /// <summary>The running server, between OnStart and StopServer.</summary>
        private BOSServerMain mCMServer;
    }
}
