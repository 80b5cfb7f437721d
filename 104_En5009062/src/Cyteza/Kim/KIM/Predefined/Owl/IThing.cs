/*
 * owl:Thing, the root of every Kim class, in its agnostic, mutable and immutable forms.
 */
namespace Cyteza.Kim.Kim.Predefined.Owl;

public interface IThing
{
}

public interface IMutableThing : IThing
{
    IImmutableThing CopyToIImmutableThing();

    IMutableThing CopyToIMutableThing();
}

public interface IImmutableThing : IThing
{
    IImmutableThing CopyToIImmutableThing();

    IMutableThing CopyToIMutableThing();
}
