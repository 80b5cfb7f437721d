using Pellabex.Xml.Processing.Dependencies.Evaluator;

namespace Extension.NGFC.Xml.Interfaces
{
    /// <summary>Tells whether an input or output of an NGFC channel is enabled by the dependencies of the device description.</summary>
    public interface INgfcDependencyChecker : IDependencyChecker
    {
    }

    /// <summary>Evaluates the dependency indexes of an NGFC device description against the device's parameter values.</summary>
    public interface INgfcDependencyIndexEvaluator : IDependencyIndexEvaluator
    {
    }

    /// <summary>Resolves the parameter operands of NGFC dependencies to the values read from the device.</summary>
    public interface INgfcParameterResolver : IParameterResolver
    {
    }
}
