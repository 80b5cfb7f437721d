using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSCommon.Object.Attributes;
using BOSCommon.Obsolete;
using BOSCommon.References;
using Xunit;

namespace AutomationServer.Tests
{
    public enum Mode { Automatic, Free }

    [Serializable]
    public class TestNode : NodeBase, IConvertSettings
    {
        public static readonly List<string> Calls = new List<string>();

        public TestNode() { }
        public TestNode(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) { }

        [NodeSetting] public int Rows { get; set; }
        [NodeSetting(OldSerName = "Colums")] public int Columns { get; set; }
        [NodeSetting] public Mode Positioning { get; set; }
        [NodeSetting(FilterPropertyName = "Positioning", FilterPropertyValue = Mode.Free)] public bool DisableZoom { get; set; }
        [SettingInfo(ClientOnly = true)] public string Computed { get => "x"; set { } }
        [NodeSetting] public ValueReference Source { get; set; }
        [NodeValue] public int Level { get; set; }
        [NodeValue(ReadOnly = true)] public int Measured { get; set; }

        [NodeFunction] public int Add(int a, int b) => a + b;

        protected override void OnCreate() { Rows = 1; Source = new ValueReference(); Calls.Add("create"); }
        protected override void OnInit() => Calls.Add("init " + Host.Name);
        protected override void OnStart() => Calls.Add("start " + Host.Name);
        protected override void OnStop() => Calls.Add("stop " + Host.Name);
        public override void MinuteTick(DateTime time) => Calls.Add("tick " + Host.Name);

        public List<NodeSettingData> ConvertSettings(List<NodeSettingData> input)
        {
            foreach (var setting in input.Where(s => s.Name == "RowCount")) setting.Name = "Rows";
            return input;
        }
    }

    public class NodeCoreTests
    {
        private static NodeHost Tree(out NodeHost a, out NodeHost b)
        {
            var root = new NodeHost("Root", new TestNode(), null);
            a = root.AddSubnode("A", new TestNode());
            b = a.AddSubnode("B", new TestNode());
            return root;
        }

        [Fact]
        public void LifeCycleRunsParentsFirstAndStopsChildrenFirst()
        {
            var root = Tree(out var a, out var b);
            TestNode.Calls.Clear();
            root.Init();
            root.Start();
            root.MinuteTick(DateTime.Now);
            var late = a.AddSubnode("C", new TestNode());
            root.Stop();
            Assert.Equal(new[] { "init Root", "init A", "init B", "start Root", "start A", "start B", "tick Root", "tick A", "tick B",
                "create", "init C", "start C", "stop B", "stop C", "stop A", "stop Root" }, TestNode.Calls);
            Assert.Equal("A\\C", late.Path);
            Assert.Same(a.NodeObject, late.GetParentObject(typeof(TestNode)));
            Assert.Equal(3, root.GetDescendantsNodeObjectsOfType<TestNode>().Count());
            Assert.Single(root.GetObjects<TestNode>());
        }

        [Fact]
        public void SettingsAreConvertedRenamedAndStored()
        {
            var node = new TestNode();
            SettingsStore.Apply(node, new List<NodeSettingData>
            {
                new NodeSettingData { Name = "RowCount", Value = "4" },
                new NodeSettingData { Name = "Colums", Value = 3L },
                new NodeSettingData { Name = "Positioning", Value = "free" },
                new NodeSettingData { Name = "Unknown", Value = "ignored" },
            });
            Assert.Equal(4, node.Rows);
            Assert.Equal(3, node.Columns);
            Assert.Equal(Mode.Free, node.Positioning);
            Assert.True(node.NodeSettings.Single(s => s.Name == "DisableZoom").Active);
            node.Positioning = Mode.Automatic;
            Assert.False(node.NodeSettings.Single(s => s.Name == "DisableZoom").Active);

            node.Source = new ValueReference("A", "Level");
            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, node);
                stream.Position = 0;
                var copy = (TestNode)formatter.Deserialize(stream);
                Assert.Equal(4, copy.Rows);
                Assert.Equal("Level", copy.Source.PropertyName);
            }
            Assert.DoesNotContain(SettingsStore.StoredSettings(typeof(TestNode)), s => s.Key.Name == "Computed");
            Assert.Throws<FormatException>(() => SettingsStore.ConvertValue("many", typeof(int)));
        }

        [Fact]
        public void ValuesFunctionsAndReferencesGoThroughTheHost()
        {
            var root = Tree(out var a, out var b);
            ((TestNode)b.NodeObject).Source = new ValueReference("A", "Level");
            root.Init();
            var reference = ((TestNode)b.NodeObject).Source;
            object seen = null;
            reference.PropertyChanged += (device, name, value) => seen = value;

            Assert.True(a.SetValue("Level", "7"));
            Assert.Equal(7, reference.Value);
            a.ForcePropertyChange("Level");
            Assert.Equal(7, seen);
            reference.Value = 9;
            Assert.Equal(9, ((TestNode)a.NodeObject).Level);
            Assert.Contains(reference, a.Usages);

            Assert.False(a.SetValue("Measured", 1));
            Assert.False(a.SetValue("Rows", 1));
            Assert.Equal(5, a.CallFunction("Add", "2", 3));
            Assert.True(new ValueReference("Missing", "Level") { Host = b }.Error);
            Assert.True(new ValueReference().Empty);
        }
    }
}
