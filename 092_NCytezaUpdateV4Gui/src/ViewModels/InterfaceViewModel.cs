/*
 * Wraps one IInterface for display. The constructor builds an icon path from the interface's type
 * name, and for IP interfaces it copies the first tunnel and the maximum APDU length into bindable
 * properties.
 */
using Newtonsoft.Json;
using NCytezaUpdateV4Lib;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using log4net;

namespace NCytezaUpdateV4Gui.ViewModels
{
    public class InterfaceViewModel : ViewModelBase
    {
        private const string mkzIconPath = "../Resources/Icons";

        public string zInterfaceIcon { get; }

        // IP Interface Settings
        private string? _mzCurrentTunnel;
        public string? mzCurrentTunnel
        {
            get => _mzCurrentTunnel;
            set => SetProperty(ref _mzCurrentTunnel, value);
        }
        private string? _mzMaxApduLength;
        public string? mzMaxApduLength
        {
            get => _mzMaxApduLength;
            set => SetProperty(ref _mzMaxApduLength, value);
        }


        public IInterface mInterface
        {
            get;
        }

        public bool mbIsIpInterface { get { return mInterface?.mType == SInterfaceType.Ip; } }
        public InterfaceViewModel(IInterface cInterface)
        {
            mInterface = cInterface;
 
            // The icon path is the type name plus ".png" under the fixed icon folder, so for
            // example a type "Ip" gives "../Resources/Icons/Ip.png".
            zInterfaceIcon = $"{mkzIconPath}/{mInterface?.mzType}.png";
            if (mInterface is CIpInterface interf)
            {
                // FirstOrDefault yields null when the tunnel list is empty.
                mzCurrentTunnel = interf?.maTunnel.FirstOrDefault();
                mzMaxApduLength = (mInterface as CIpInterface)?.mzMaxApduLength;
            }

        }

       
    }
}
