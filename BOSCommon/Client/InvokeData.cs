namespace BOSCommon.Client;

/// <summary>A call that a web page sends to the program hosting it: the function's name and its parameters.</summary>
public class InvokeData
{
    public string Function { get; set; }
    public string[] Parameters { get; set; } = [];
}
