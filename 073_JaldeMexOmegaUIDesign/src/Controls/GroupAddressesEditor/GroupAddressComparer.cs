/*
 * Orders group address view models by the numeric parts of their addresses rather than as text,
 * for use as a custom sort on a list view. Compare takes the Address string from each item, and
 * CompareAddresses splits each string into three integers and combines the per-part results. The
 * direction given at construction flips the sign for descending order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Welsaria.Omega.Core.Design;

namespace JaldeMex.Omega.UI.Design.Controls.GroupAddressesEditor
{
    public class GroupAddressComparer : IComparer
    {
        private readonly string _emptyAddress;
        private readonly ListSortDirection _direction;
        private int Inversion => _direction == ListSortDirection.Ascending ? 1 : -1;

        public GroupAddressComparer() : this(ListSortDirection.Ascending)
        {
        }

        public GroupAddressComparer(ListSortDirection direction)
        {
            _direction = direction;
            _emptyAddress = Strings.GaToString(0);
        }

        public int Compare(Object x, Object y)
        {
            // Items that are not GroupAddressViewModel, and items with null addresses, fall back
            // to the address formatted from 0.
            var xAddress = (x as GroupAddressViewModel)?.Address;
            var yAddress = (y as GroupAddressViewModel)?.Address;
            return CompareAddresses(xAddress, yAddress);
        }

        public int CompareAddresses(string x, string y)
        {
            var intCompare = Compare(ParseAddress(x ?? _emptyAddress), ParseAddress(y ?? _emptyAddress));
            return Inversion * intCompare;
        }

        /// <summary>
        /// Each part comparison yields -1, 0 or 1, so weighting them by 100, 10 and 1 lets the
        /// first differing part decide the sign. For 1/2/3 against 1/3/0 the sum is 0 - 10 + 1 =
        /// -9, so 1/2/3 sorts first.
        /// </summary>
        private int Compare(Tuple<int, int, int> x, Tuple<int, int, int> y)
        {
            return 100 * Comparer<int>.Default.Compare(x.Item1, y.Item1)
                   + 10 * Comparer<int>.Default.Compare(x.Item2, y.Item2)
                   + 1 * Comparer<int>.Default.Compare(x.Item3, y.Item3);
        }

        private Tuple<int, int, int> ParseAddress(string address)
        {
            var main = 0;
            var mid = 0;
            var sub = 0;
            // Anything other than exactly three integer parts separated by slashes, such as 1/2 or
            // a/b/c, parses as 0/0/0 and ties with that address.
            var split = address.Split('/');
            if (split.Length == 3 && 
                int.TryParse(split[0], out var parsedMain) && int.TryParse(split[1], out var parsedMid) && 
                int.TryParse(split[2], out var parsedSub))
            {
                main = parsedMain;
                mid = parsedMid;
                sub = parsedSub;
            }

            return Tuple.Create(main, mid, sub);
        }
    }
}
