namespace BOSCommon.Interfaces;

/// <summary>What a reference picker's node tree offers of each node: functions, values that can be read or written.</summary>
public enum ShowFilter
{
    ShowFunctions,
    ShowInputProperties,
    ShowOutputProperties,
    ShowReadWriteProperties,
    ShowFunctionsAndOutputProperties,
}
