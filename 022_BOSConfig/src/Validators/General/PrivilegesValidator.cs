using System;
using BOSCommon;
using BOSCommon.Data;
using BOSCommon.Interfaces;
using BOSCommon.Node.Common;

namespace BOSConfig.Validators.General;

[AttributeUsage(AttributeTargets.Property)]
public class PrivilegesValidator : Attribute, IValidationAttribute
{
    #region Private fields

    private string mMessage = "";

    #endregion

    #region Public properties

    public string Message
    {
        get { return mMessage; }
        set { this.mMessage = value; }
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Validate property value.
    /// </summary>
    /// <param name="host">NodeHost.</param>
    /// <param name="value">Proprerty value.</param>
    /// <returns>True if validation succeeded otherwise false. If false then user can not continue.</returns>
    public bool Validate(NodeHost host, object value)
    {
        // Allow normal user privileges always.
        if ((UserType)value == UserType.Normal)
            return true;
        bool result = (bool)host.UsersHost.CallFunction("AdministratorExistsEnabledValidator", host.Path);
        if (result)
            return true;

        mMessage = "There must be at least one Administrator enabled.";
        return false;
    }

    #endregion
}
