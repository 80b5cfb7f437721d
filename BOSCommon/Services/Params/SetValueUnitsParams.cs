namespace BOSCommon.Services.Params
{
    /// <summary>What the configuration program sends to set how a value is shown (NodeHost.SetValueUnits).</summary>
    [Serializable]
    public class SetValueUnitsParams
    {
        public string objectName;
        public string valueName;
        public string Unit;
        public string TextTrue;
        public string TextFalse;
        public int DecimalPlaces;
        public Dictionary<int, string> Descriptions;
        public double? MaxValue;
        public double? MinValue;
    }
}
