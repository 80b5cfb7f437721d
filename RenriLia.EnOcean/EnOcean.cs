namespace RenriLia.EnOcean.Common
{
    /// <summary>A taught-in EnOcean rocker switch: its sender ID and name.</summary>
    [Serializable]
    public class EnOceanSwitch
    {
        /// <summary>The switch's 32-bit sender ID as hex text.</summary>
        public string ID { get; set; }
        public string Name { get; set; }

        public override string ToString() => string.IsNullOrEmpty(Name) ? ID : Name + " (" + ID + ")";
    }
}
