/*
 * Accepts a null or empty email and otherwise passes the value to an external ValidateEmail
 * helper.
 */
using System;
using BOSCommon.Interfaces;
using BOSCommon.Node.Common;

namespace BOSConfig.Validators.General;

[AttributeUsage(AttributeTargets.Property)]
public class EmailValidator : Attribute, IValidationAttribute
{
    #region Public methods
    
    public string Message { get; set; }

    public bool Validate(NodeHost host, object value)
    {
        if (string.IsNullOrEmpty((string)value))
            return true;
        var (isValid, errorMessage) = DorroFen.Helpers.EmailValidator.ValidateEmail((string)value, null);
        if (!isValid)
        {
            // Message is replaced by the helper's error text, so ValidatorHelper shows the
            // specific reason for the failure.
            Message = errorMessage;
            return false;
        }
        return true;
    }

    #endregion
}
