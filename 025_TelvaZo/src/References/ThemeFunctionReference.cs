/*
 * Defines a reference to a named function on another object and reports it as "Object.Function".
 * GetFunctionParameters lines up a caller's parameter list with the parameter types that the
 * target object declares for that function. It fills in missing values, converts values of the
 * wrong type and initializes any HostObject values with this reference's host.
 */
using BOSCommon.Node.Object;
using BOSCommon.References.Common;
using BOSCommon.Object.Attributes;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.Serialization;
using BOSCommon.Data;

namespace TelvaZo.References
{
    [Serializable()]
    [BOSCommon.Object.Attributes.Editor("Theme.TypeEditors.FunctionReferenceTypeEditor")]
    public class ThemeFunctionReference : ReferenceBase
    {
        /// <summary>
        /// A new reference starts with an empty object name.
        /// </summary>
        public ThemeFunctionReference()
        {
            ObjectName = string.Empty;
        }

        public ThemeFunctionReference(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }


        /// <summary>
        /// Produces "[Empty]", "Object.Function", or "Object.Function" with "[Error]" in front when
        /// the reference is in error.
        /// </summary>
        public override string ToString()
        {
            if (Empty)
                return "[Empty]";
            else if (!Error)
            {
                return ObjectName + "." + FunctionName;
               
            }
            else
                return "[Error]" + ObjectName + "." + FunctionName;

        }

        /// <summary>
        /// Uses the path of the owner that holds this reference, not of the target, and gives
        /// "[Error]" when no target is resolved.
        /// </summary>
        public override string ToInfoString()
        {
            if (ReferencedHost is not null)
                return Host.Path + ": " + ToString();
            else
                return "[Error]";
        }

        [SettingInfo(OldSerName = "PropertyName")]
        public string FunctionName
        {
            get;
            set;
        }

        /// <summary>
        /// Returns null when no target is resolved, and an empty list when the target gives no
        /// parameter info. Otherwise it checks each declared parameter in turn: missing slots get a
        /// default, and a value of the wrong type is converted or replaced by a default. For
        /// example, with declared types string and int and the input ["a"], the result is ["a", 0].
        /// An int slot holding "12" becomes 12, and one holding "abc" fails to convert and becomes
        /// 0. Any exception ends the work and returns the list as it stands.
        /// </summary>
        public List<object> GetFunctionParameters(List<object> parameters)
        {
            try
            {
                if (ReferencedHost == null)
                    return null;

                var info = ReferencedHost.GetFunctionParameters(FunctionName);

                if (info == null)
                    return new List<object>();

                if (parameters == null)
                    parameters = new List<object>();

               for (var i = 0; i < info.Length; i++)
                {
                    // If a type name cannot be resolved, the list is returned at once, partly
                    // aligned and without the HostObject initialization below.
                    var type = Type.GetType(info[i].Type);

                    if (type == null)
                        return parameters;

                    if (i >= parameters.Count)
                    {
                        // String gets "" because Activator.CreateInstance cannot build a string,
                        // which has no parameterless constructor.
                        var p = (type == typeof(string)) ? "" : System.Activator.CreateInstance(type);

                        parameters.Add(p);
                    }
                    else
                    {
                        // A null entry makes GetType throw; the outer catch then returns the list
                        // as processed so far.
                        var setType = parameters[i].GetType();
                        if (setType != type)
                        {
                            var converter = TypeDescriptor.GetConverter(type);

                            if (converter.CanConvertFrom(setType))
                            {
                                try
                                {
                                    parameters[i] = converter.ConvertFrom(parameters[i]);
                                }
                                catch (Exception)
                                {
                                    parameters[i] = type == typeof(string) ? "" : System.Activator.CreateInstance(type);
                                }
                            }
                            else
                            {
                                parameters[i] = type == typeof(string) ? "" : System.Activator.CreateInstance(type);
                            }
                        }
                    }
                }

                if (parameters != null)
                {
                    foreach (var obj in parameters)
                    {
                        // Only HostObject entries are initialized, each with this reference's own
                        // host.
                        var hostObj = obj as HostObject;
                        hostObj?.Init(Host, null);
                    }
                }
                else
                    parameters = new List<object>();
            }
            catch (Exception)
            {
            }

            return parameters;
        }
    }
}
