/*
 * Declares shared enums, callback delegate signatures and two small interfaces: one that matches
 * unsigned values and one for items that report a deleted flag and can verify themselves.
 */
using System;

public enum Priority : int
{
    Level7 = 7,
    Level6 = 6,
    Level5 = 5,
    Level4 = 4,
    Level3 = 3,
    Level2 = 2,
    Level1 = 1,
    Level0 = 0,
}

public enum Mode : int
{
    Single = 1,
    Multiple = 3,
    Pair = 2,
    None = 0,
}

public delegate object GuidResolver(Guid id);

public delegate void ChangeHandler(object sender, ChangeEventArgs e);

public delegate string AddressNameResolver(ushort address);

public interface IValueMatcher
{
    bool Matches(uint value);
}

public interface IDeletable
{
    bool _Deleted
    {
        get;
    }

    bool Verify();
}
