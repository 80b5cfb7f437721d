using System.Collections.Generic;

namespace lanleLor.Base
{
    /// <summary>
    /// Data shared between the views of a device, readable as a dictionary.
    /// </summary>
    public class CommonData : Data
    {
        public IDictionary<string, object> ReadAsDictionary => (IDictionary<string, object>)Read;
    }
}
