using System.Collections.Generic;
using System.ComponentModel;
using JaldeMex.Omega.Common.Toolkit;
using Xunit;

namespace Omega.Tests
{
    public class ToolkitTests
    {
        private class Item : NotifyPropertyChangedBase
        {
            private string label;
            public string Label { get => label; set => RaiseAndSetIfChanged(ref label, value); }
        }

        [Fact]
        public void NaturalSort_OrdersNumbersByValue()
        {
            var helper = new StringComparerHelper();
            Assert.True(helper.CompareStringsWithDigit("Room 2", "Room 10") < 0);
            Assert.Equal(0, helper.CompareStringsWithDigit("room 02", "Room 2"));
            var sorted = helper.NaturalSort(new[] { new Item { Label = "L10" }, new Item { Label = "L9" } }, "Label");
            Assert.Equal("L9", ((Item)sorted[0]).Label);
        }

        [Fact]
        public void PropertyChanged_NamesTheRaisingTypeAndOnlyOnChange()
        {
            var item = new Item();
            var raised = new List<PropertyChangedEventArgs>();
            item.PropertyChanged += (s, e) => raised.Add(e);
            item.Label = "a";
            item.Label = "a";
            var args = Assert.IsType<PropertyChangedExEventArgs>(Assert.Single(raised));
            Assert.Equal("Label", args.PropertyName);
            Assert.Equal(typeof(Item), args.PropertyType);
        }
    }
}
