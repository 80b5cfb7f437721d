/*
 * Holds the scan log rows as a list for project blob storage.
 */
using System.Collections.Generic;

namespace JaldeMex.Omega.UI.Diagnostics.Cyteza.Tools.ScanBusMessages.Model
{
    public class ScanBusDto
    {
       public List<BusMessage> Messages { get; set; }    
    }
}
