namespace BOSCommon.Node.Settings
{
    /// <summary>
    /// A setting shown as a button in the configuration program: pressing it calls a function of the node (after a
    /// warning, when it has one).
    /// </summary>
    [Serializable]
    public class CallFunction
    {
        public CallFunction()
        {
        }

        public CallFunction(string text, string functionName, string warning = null, params object[] parameters)
        {
            Text = text;
            FunctionName = functionName;
            Warning = warning;
            Parameters = parameters;
        }

        public string Text { get; set; }
        public string FunctionName { get; set; }
        public string Warning { get; set; }
        public object[] Parameters { get; set; } = new object[0];

        public override string ToString() => Text;
    }
}
