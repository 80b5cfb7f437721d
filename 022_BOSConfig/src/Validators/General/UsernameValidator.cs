/*
 * Rejects an empty username, and any name that the users host reports as already present under the
 * current node path.
 */
using System;
using BOSCommon;
using BOSCommon.Interfaces;
using BOSCommon.Node.Common;

namespace BOSConfig.Validators.General;

[AttributeUsage(AttributeTargets.Property)]
public class UsernameValidator : Attribute, IValidationAttribute
{
    #region Private fields

    private string mMessage = "Username already exists.";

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
        if (string.IsNullOrEmpty((string)value))
        {
            mMessage = "Username can not be empty.";
            return false;
        }

        // The users host runs UserNameExists with this node's Path and the name. Its result is
        // cast to bool, so a result that is not a bool throws.
        bool exists = (bool)host.UsersHost.CallFunction("UserNameExists", host.Path, (string)value);
        if (exists)
        {
            // The message is rebuilt on each call, so ValidatorHelper, which reads Message right
            // after Validate, shows the name that failed.
            mMessage = "Username " + (string)value + " already exists.";
            return false;
        }

        return true;
    }

    #endregion

}
