/*
 * Wraps a com object instance reference id and derives parts of it by splitting on underscores.
 * The segments, the module flags, the group address reference and the com object reference id are
 * each computed on first use and then cached through Lazy, so the constructor parses nothing. The
 * group address reference is the last two segments. The com object reference id puts the first
 * segment in front for module ids, and for submodule ids also the third-to-last segment.
 */
namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Schema20.Parser
{
    using System;

    internal class ComObjectInstanceRefId
    {
        private readonly string id;
        private readonly Lazy<string[]> segments;
        private readonly Lazy<bool> isModule;
        private readonly Lazy<bool> isSubModule;
        private readonly Lazy<string> groupAddressReference;
        private Lazy<string> comObjectReferenceId;

        public ComObjectInstanceRefId(string id)
        {
            this.id = id;
            this.segments = new Lazy<string[]>(() => this.id.Split('_'));
            this.isModule = new Lazy<bool>(this.HasModuleSegment);
            this.isSubModule = new Lazy<bool>(this.HasSubModuleSegment);
            // Needs at least two segments; for example "A_B_C" yields "B_C".
            this.groupAddressReference = new Lazy<string>(() => this.segments.Value[this.segments.Value.Length - 2] + "_" + this.segments.Value[this.segments.Value.Length - 1]);
            this.comObjectReferenceId = new Lazy<string>(this.CreateComObjectRefId);
        }

        public string GetId()
        {
            return this.id;
        }

        public override string ToString()
        {
            return this.id;
        }

        public string GetComObjectReferenceId()
        {
            return this.comObjectReferenceId.Value;
        }

        public bool IsModuleBased
        {
            get
            {
                // Looks only at the segment count, not at the MD prefix, so "A_B_C" also counts as
                // module based.
                return this.segments.Value.Length != 2;
            }
        }

        /// <summary>
        /// The submodule test runs first and does not need an MD first segment. For "MD-1_X_O_R"
        /// the third-to-last segment X is not an SM segment, so the result is "MD-1_O_R". For
        /// "MD-1_X_SM-2_O_R" the result is "MD-1_SM-2_O_R". A non-module "A_B_C" gives "B_C".
        /// </summary>
        private string CreateComObjectRefId()
        {
            int length = segments.Value.Length;
            if (this.isSubModule.Value)
            {
                return this.segments.Value[0] + "_" + this.segments.Value[length - 3] + "_" + this.GetGroupAddressReference();
            }

            if (this.isModule.Value)
            {
                return this.segments.Value[0] + "_" + this.GetGroupAddressReference();
            }

            return this.GetGroupAddressReference();
        }

        private bool HasSubModuleSegment()
        {
            int length = this.segments.Value.Length;
            // Only the text before the first hyphen is compared, so both "SM-2" and "SM" match.
            return length > 2 && this.segments.Value[length - 3].Split('-')[0] == "SM";
        }

        private bool HasModuleSegment()
        {
            return this.segments.Value[0].Split('-')[0] == "MD";
        }

        public string GetGroupAddressReference()
        {
            return this.groupAddressReference.Value;
        }
    }
}
