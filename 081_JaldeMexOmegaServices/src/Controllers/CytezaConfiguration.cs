/*
 * Holds the controller's CYTEZA settings: an individual address defaulting to 1.1.251 with change
 * notification, and a fixed TP-UART mode that cannot be set.
 */
using Newtonsoft.Json;
using JaldeMex.Omega.Common.Toolkit;

namespace JaldeMex.Omega.Services.Controllers
{
    public class CytezaConfiguration : NotifyPropertyChangedBase
    {
        private string cytezaAddress = "1.1.251";

        public string CytezaAddress
        {
            get => cytezaAddress;

            set
            {
                if (value != cytezaAddress)
                {
                    cytezaAddress = value;
                    OnPropertyChanged(nameof(CytezaAddress));
                }
            }
        }

        /// <summary>
        /// Read-only, so deserialization has nothing to assign and the value is always TP-UART.
        /// </summary>
        public string Mode
        {
            get
            {
                return "TP-UART";
            }
        }
    }
}
