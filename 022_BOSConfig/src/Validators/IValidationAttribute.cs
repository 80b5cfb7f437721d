using BOSCommon.Node.Common;

namespace BOSConfig.Validators;

/// <summary>A setting validator: Validate tells whether the value may be stored on the host; Message says why not.</summary>
public interface IValidationAttribute
{
    string Message { get; set; }

    bool Validate(NodeHost host, object value);
}

/// <summary>A setting validator that first rewrites a typed value into its stored form.</summary>
public interface IAutoCorrectAttribute
{
    object GetCorrectedValue(object value);
}
