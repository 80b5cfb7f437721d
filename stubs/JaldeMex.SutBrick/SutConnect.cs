/*
 * STAND-IN for the tracking rig's SDK (SutBrick/SutContracts), which is not in the code base. The
 * rig's service is replaced by a store in this process: values written under a group selector can
 * be read back, and the ping succeeds while the connection is not disposed.
 */
using System;
using System.Collections.Generic;

namespace JaldeMex.SutContracts
{
    /// <summary>
    /// Names the value group of one product version: product code, version and group name.
    /// </summary>
    public sealed class GroupSelector : IEquatable<GroupSelector>
    {
        public GroupSelector(Guid productCode, string productVersion, string groupName)
        {
            ProductCode = productCode;
            ProductVersion = productVersion;
            GroupName = groupName;
        }

        public Guid ProductCode { get; }
        public string ProductVersion { get; }
        public string GroupName { get; }

        public bool Equals(GroupSelector other) =>
            other != null && ProductCode == other.ProductCode && ProductVersion == other.ProductVersion && GroupName == other.GroupName;

        public override bool Equals(object obj) => Equals(obj as GroupSelector);

        public override int GetHashCode() => ProductCode.GetHashCode() ^ (ProductVersion?.GetHashCode() ?? 0) ^ (GroupName?.GetHashCode() ?? 0);
    }
}

namespace JaldeMex.SutBrick
{
    using JaldeMex.SutContracts;

    public sealed class SutConnect : IDisposable
    {
        private readonly Dictionary<(GroupSelector, string), string> values = new Dictionary<(GroupSelector, string), string>();
        private bool disposed;

        public bool PingService(out string error)
        {
            error = disposed ? "The connection to the tracking service is closed." : null;
            return !disposed;
        }

        public void SetProductValue(GroupSelector selector, string name, string value)
        {
            if (disposed) throw new ObjectDisposedException(nameof(SutConnect));
            values[(selector, name)] = value;
        }

        public string GetProductValue(GroupSelector selector, string name)
        {
            if (disposed) throw new ObjectDisposedException(nameof(SutConnect));
            return values.TryGetValue((selector, name), out string value) ? value : null;
        }

        public void Dispose()
        {
            disposed = true;
            values.Clear();
        }
    }
}
