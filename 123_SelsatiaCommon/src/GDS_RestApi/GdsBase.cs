/*
 * Base data contract for GDS REST objects. Only Uid is serialized, as "uid"; the numeric id is
 * kept privately and turned into Uid with a prefix.
 */
using System.Runtime.Serialization;

namespace Selsatia.Common.GDS_RestApi
{
    [DataContract]
    public class GdsBase
    {
        private long id;

        [DataMember(Name = "uid")]
        public string Uid { get; set; }

        /// <summary>
        /// The property is write-only and also rewrites Uid; for example, Id = 42 gives "a42".
        /// </summary>
        [IgnoreDataMember]
        public long Id { set => SetId(value); }

        private void SetId(long id)
        {
            this.id = id;
            Uid = "a" + id; // Uids cannot start with a number
        }

        public void SetIDWithPrefix(string prefix, long id)
        {
            this.id = id;
            Uid = prefix + id;
        }
    }
}
