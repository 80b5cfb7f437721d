namespace Cyteza.Kim.Kim.Predefined;

/// <summary>
///     This class provides methods and extension methods used in
///     generated code when CodeGenerationFeature.GenerateCheckMore is active.
/// </summary>
internal static class KimBakeableHelper
{
    /// <summary>
    ///     Workaround for compatibility between Value-required non-nullable reference types
    ///     and Prototypes. Usually applied by extension method <see cref="System.Nullable{T}" />.
    /// </summary>
    /// <typeparam name="T">
    ///     The requested value that may be null when called in
    ///     Prototype mode or if baking status is false.
    /// </typeparam>
    /// <param name="requiredValueThatMaybeNull">
    ///     The requested value.
    /// </param>
    /// <returns>
    ///     The <paramref name="requiredValueThatMaybeNull" />, or the
    ///     default value.
    /// </returns>
    public static T? MaybeNullForPrototypeOrWhenBaked<T>(this T? requiredValueThatMaybeNull)
        where T : class
    {
        if ( requiredValueThatMaybeNull == null )
        {
            return null;
        }

        return requiredValueThatMaybeNull;
    }

    /// <inheritdoc cref="MaybeNullForPrototypeOrWhenBaked{T}(T)" />
    public static T MaybeNullForPrototypeOrWhenBaked<T>(this T? requiredValueThatMaybeNull)
        where T : struct
    {
        if ( requiredValueThatMaybeNull.HasValue == false )
        {
            return default;
        }

        return requiredValueThatMaybeNull.Value;
    }
}
