using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyteza.Ets.LabelCreator;
using Cyteza.Ets.UI;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace AddIns.Tests
{
    /// <summary>
    /// The label creator (095): the devices of the selection become labels, merged into the label
    /// template by the word processor (its stand-in).
    /// </summary>
    public class LabelCreatorTests
    {
        [Fact]
        public void SelectedDevicesFillTheTemplatesMergeFieldsSortedByAddress()
        {
            string template = Path.Combine(Path.GetTempPath(), "label-template-" + Guid.NewGuid() + ".txt");
            File.WriteAllText(template, "[«IndividualAddress» «Description» «Product» «Trade»]");
            var lighting = new Trade("Lighting");
            var selection = new IUIObject[] { new Device("1.1.12", "Hall", "Dimmer", null), new Device("1.1.2", "Kitchen", "Switch actuator", lighting) };

            var creator = new LabelCollectionCreator(selection, typeof(IDevice), "/images/label.png");
            Assert.True(creator.CanCreate);
            new LabelCreatorMsWord(creator.Create(), template, 1, 1, false).Run();

            Word.Application word = Word.Application.LastStarted;
            Assert.True(word.Visible);
            string merged = Assert.Single(word.OpenDocumentTexts);
            Assert.Equal(new[] { "[   ]", "[1.1.12 Hall Dimmer ]", "[1.1.2 Kitchen Switch actuator Lighting]" },
                merged.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
            File.Delete(template);
        }

        [Fact]
        public void NoLabelsIsRefusedBeforeTheWordProcessorStarts()
        {
            var labels = new LabelCollectionCreator(new IUIObject[0], typeof(IDevice), "").Create();
            Assert.False(new LabelCollectionCreator(new IUIObject[0], typeof(IUIObject), "").CanCreate);
            Assert.Throws<ArgumentException>(() => new LabelCreatorMsWord(labels, "none.txt", 1, 0, false).Run());
        }

        private sealed class Trade : ITrade
        {
            private readonly string _name;
            public Trade(string name) => _name = name;
            public IDeviceCollection Devices => null;
            public override string ToString() => _name;
        }

        private sealed class Device : IDevice
        {
            public Device(string address, string description, string product, ITrade trade)
            {
                IndividualAddress = address;
                Description = description;
                Product = product;
                Trade = trade;
            }

            public string Description { get; }
            public object IndividualAddress { get; }
            public string Manufacturer => "Demo";
            public string Product { get; }
            public string ApplicationProgram => "App";
            public string Room => "Room";
            public ITrade Trade { get; }
        }
    }
}
