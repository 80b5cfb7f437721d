/*
 * Gives each instance its own empty expando objects, one for reading and one for writing.
 */
using System.Dynamic;
using lanleLor.Base.Interfaces;

namespace lanleLor.Base
{
    public class Data : IData
    {
        public Data()
        {
            Read = new ExpandoObject();
            Write = new ExpandoObject();
        }

        public dynamic Read { get; private set; }
        public dynamic Write { get; private set; }
    }
}
