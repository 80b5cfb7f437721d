/*
 * Holds one link member as plain data: the linked function id, the link id and the function type
 * name, filled in by SLink.
 */
using Newtonsoft.Json;

namespace JaldeMex.Omega.UI.Design.Solution
{
    public class SMember
    {
        // keep unused get;set; in order to serialize even if there are null values

        public int LinkFunctionId { get; set; }

        public int LinkId { get; set; }

        public string FunctionType { get; set; }

        /// <summary>
        /// Dummy constructor.
        /// </summary>
        [JsonConstructor]
        public SMember()
        {
        }
    }
}
