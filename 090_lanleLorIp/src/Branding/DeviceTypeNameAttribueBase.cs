/*
 * Abstract attribute base holding one display name that derived attributes set through the
 * constructor.
 */
namespace lanleLor.Ip.Branding {
    public abstract class DeviceTypeNameAttribueBase : System.Attribute {
        public string Name {
            get;
        }
        /// <summary>
        /// Name is assigned only here, so it stays fixed afterward.
        /// </summary>
        protected DeviceTypeNameAttribueBase(string name) {
            Name = name;
        }
    }
}
