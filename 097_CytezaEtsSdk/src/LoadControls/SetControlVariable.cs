namespace Cyteza.Ets.Sdk.LoadControls
{
    using Cyteza.Ets.Xml.ObjectModel;

    public sealed class SetControlVariable : LoadControl
    {
        internal SetControlVariable(object xmlObjectModelLoadControl) : base((Element)xmlObjectModelLoadControl)
        {
        }

        public SetControlVariable(string name, bool value) : base(new LdCtrlSetControlVariable())
        {
            TypedXmlLoadControl.Name = name;
            TypedXmlLoadControl.Value = value;
        }

        public string Name
        {
            get
            {
                return TypedXmlLoadControl.Name;
            }
        }

        public bool Value
        {
            get
            {
                return TypedXmlLoadControl.Value;
            }
        }

        private LdCtrlSetControlVariable TypedXmlLoadControl
        {
            get
            {
                return (LdCtrlSetControlVariable)XmlObjectModelLoadControl;
            }
        }
    }
}
