/*
 * Equality for discovered connection interfaces by address, name, index and type; Port and
 * SecureModeEnabled are ignored. Hashing uses only Address, which stays consistent because equal
 * items share an address.
 */
using System;
using System.Collections.Generic;
using lanleLor.Base;

namespace lanleLor.Communication.Impl
{
    internal class ConnectionInterfaceComparer : IEqualityComparer<ConnectionInterface>
    {
        public bool Equals(ConnectionInterface x, ConnectionInterface y)
        {
            // Returns false if either side is null, even when both are.
            if(x == null || y == null)
            {
                return false;
            }

            // A null name matches an empty one.
            var xName = x.Name ?? string.Empty;
            var yName = y.Name ?? string.Empty;
            return x.Address == y.Address && xName == yName && x.Index == y.Index && x.Type == y.Type;
        }

        public int GetHashCode(ConnectionInterface obj)
        {
            if(obj == null || obj.Address == null)
            {
                return 0;
            }
            return obj.Address.GetHashCode();
        }
    }
}
