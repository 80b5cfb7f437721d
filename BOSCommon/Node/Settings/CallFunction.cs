namespace BOSCommon.Node.Settings
{
    /// <summary>
    /// A setting shown as a button in the configuration program: it calls the node function FunctionName with
    /// Parameters, after asking the user to confirm Warning when there is one.
    /// </summary>
    [Serializable]
    public class CallFunction
    {
        public CallFunction()
        {
        }

        public CallFunction(string text, string functionName, object[] parameters = null, string confirmationMsg = null)
        {
            Text = text;
            FunctionName = functionName;
            Parameters = parameters ?? new object[0];
            Warning = confirmationMsg;
        }

        public string Text { get; set; }
        public string FunctionName { get; set; }
        public object[] Parameters { get; set; } = new object[0];
        public string Warning { get; set; }

        public override string ToString() => Text;
    }
}
