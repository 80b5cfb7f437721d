using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using BOSCommon.References.Common;

namespace BOSCommon.References
{
    /// <summary>A link to a function of another node, with the parameters to call it with.</summary>
    [Serializable]
    public class FunctionReference : ReferenceBase
    {
        public FunctionReference()
        {
        }

        protected FunctionReference(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        [SettingInfo(OldSerName = "PropertyName")]
        public string FunctionName { get; set; }

        [SettingInfo]
        public List<object> Parameters { get; set; } = new List<object>();

        /// <summary>Calls the function; returns its result, or null when the reference doesn't resolve.</summary>
        public object ExecuteFunction(params object[] parameters)
        {
            if (ReferencedHost == null || string.IsNullOrEmpty(FunctionName)) return null;
            var arguments = parameters != null && parameters.Length > 0 ? parameters : (Parameters ?? new List<object>()).ToArray();
            return ReferencedHost.CallFunction(FunctionName, arguments);
        }

        /// <summary>Calls the function on a worker thread and returns at once.</summary>
        public Task ExecuteFunctionNewThread(params object[] parameters) => Task.Run(() => ExecuteFunction(parameters));

        public override string ToString() => Empty ? "[Empty]" : (Error ? "[Error]" : "") + ObjectName + "." + FunctionName;
    }
}
