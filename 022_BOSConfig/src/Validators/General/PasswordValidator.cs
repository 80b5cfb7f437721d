using System;
using System.Windows.Forms;
using BOSCommon;
using BOSCommon.Data;
using BOSCommon.Interfaces;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;

namespace BOSConfig.Validators.General;

[AttributeUsage(AttributeTargets.Property)]
public class PasswordValidator : Attribute, IValidationAttribute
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
        // First try to run basic checkes.
        if (string.IsNullOrEmpty((string)value))
        {
            mMessage = "Password can not be empty.";
            return false;
        }

        using var form = new PasswordValidatorForm();
        if (form.ShowDialog() == DialogResult.OK)
        {
            if (form.Password != (string)value)
            {
                mMessage = "Passwords don't match.";
                return false;
            }
            
            return true;
        }

        return false;
    }

    #endregion
}
