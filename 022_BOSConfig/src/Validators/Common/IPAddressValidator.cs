/*
 * Property validator for IP address fields. Its Validate returns true for any value, so
 * ValidatorHelper never shows this Message.
 */
using System;
using BOSCommon.Interfaces;
using BOSCommon.Node.Common;

namespace BOSConfig.Validators.Common;

[AttributeUsage(AttributeTargets.Property)]
public class IPAddressValidator : Attribute, IValidationAttribute
{
    #region Private fields

    /// <summary>
    /// Text for ValidatorHelper's error box if validation fails.
    /// </summary>
    private string mMessage = "Please enter the correct IP address.";

    #endregion

    #region Public properties

    public string Message
    {
        get { return mMessage; }
        set { this.mMessage = value; }
    }

    #endregion

    #region Public methods

    public bool Validate(NodeHost host, object value)
    {
        try
        {
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    #endregion
}
