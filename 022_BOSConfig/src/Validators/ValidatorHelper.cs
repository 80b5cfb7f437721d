/*
 * Looks up a validator type by name, then applies its correction and its check to a property
 * value. When the check fails, it shows the validator's Message in an error box.
 */
using System;
using System.Windows.Forms;
using BOSCommon.Interfaces;
using BOSCommon.Node.Common;

namespace BOSConfig.Validators;

public static class ValidatorHelper
{
    /// <summary>
    /// validatorName is relative to BOSConfig.Validators, for example 'EIB.AddressValidator'. An
    /// empty name, or one that does not resolve, returns true and leaves value unchanged.
    /// </summary>
    public static bool Validate(string validatorName, NodeHost host, ref object value)
    {
        if (!string.IsNullOrEmpty(validatorName))
        {
            // we are using reflection to find the validator type
            var validatorType = Type.GetType("BOSConfig.Validators." + validatorName + ", BOSConfig, Version=2.0.0.0, Culture=neutral, PublicKeyToken=null");
            // if validator type is found by name, create an instance
            if (validatorType != null)
            {
                var validator = Activator.CreateInstance(validatorType);
                // perform correct
                if (validator is IAutoCorrectAttribute)
                {
                    // value is a ref parameter, so the corrected value reaches the caller even
                    // when the check that follows fails.
                    value = ((IAutoCorrectAttribute)validator).GetCorrectedValue(value);
                }
                // perform validation
                if (validator is IValidationAttribute)
                {
                    bool valid = ((IValidationAttribute)validator).Validate(host, value);
                    if (!valid)
                    {
                        MessageBox.Show(((IValidationAttribute)validator).Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
            }
        }
        return true;
    }
}
