using System.Linq;
using Cyteza.Ets.Sdk;
using Cyteza.Ets.Sdk.MasterData;
using Cyteza.Ets.Sdk.Product;
using Cyteza.Ets.Sdk.Project;
using Xunit;

namespace EtsSdk.Tests
{
    public class ApplicationProgramTests
    {
        /// <summary>The program's parameters with their types and defaults, and a device's own values.</summary>
        [Fact]
        public void ReadsAndSetsParametersOfTheApplicationProgram()
        {
            Project project = SimulatedHost.OpenProject(out _).Projects.Single();
            Device kitchen = project.Installations.Single().AllDevices.Single(d => d.Name == "Kitchen actuator");
            ApplicationProgram program = kitchen.Hardware2Program.ApplicationProgram;

            Assert.Equal("MV-07B0", program.MaskVersion.Name);
            Assert.Equal(new[] { "Recovery", "Delay" }, program.ParameterRefs.Select(r => r.Name));
            var recovery = (ParameterTypeRestriction)program.Parameters.Parameters.Single(p => p.Name == "Recovery").ParameterType;
            Assert.Equal(new[] { "Off", "On", "As before" }, recovery.Enumerations.Select(e => e.Text));

            ParameterInstanceRef delay = kitchen.ParameterInstanceRefs.Single(p => p.ParameterRef.Name == "Delay");
            ParameterInstanceRef recoveryValue = kitchen.ParameterInstanceRefs.Single(p => p.ParameterRef.Name == "Recovery");
            Assert.Equal("30", delay.Value);
            Assert.False(delay.IsDefault);
            Assert.Equal("0", recoveryValue.Value);
            Assert.True(recoveryValue.IsDefault);

            delay.Value = "10";
            Assert.True(delay.IsDefault);
            project.UndoManager.Undo();
            Assert.Equal("30", delay.Value);
        }

        /// <summary>A device locked for editing keeps its parameters.</summary>
        [Fact]
        public void RefusesParameterChangesOfALockedDevice()
        {
            Project project = SimulatedHost.OpenProject(out _).Projects.Single();
            Device kitchen = project.Installations.Single().AllDevices.Single(d => d.Name == "Kitchen actuator");
            kitchen.TypedDeagleObject.LockedForEditing = true;

            ParameterInstanceRef delay = kitchen.ParameterInstanceRefs.Single(p => p.ParameterRef.Name == "Delay");
            Assert.Throws<Cyteza.Ets.Common.Types.Exceptions.DeviceLockedForEditingException>(() => delay.Value = "5");
            Assert.Equal("30", delay.Value);
        }

        /// <summary>A communication object's data point types list a subtype as the master data's subtype.</summary>
        [Fact]
        public void ListsADatapointSubtypeOfACommunicationObject()
        {
            Root root = SimulatedHost.OpenProject(out _);
            Device kitchen = root.Projects.Single().Installations.Single().AllDevices.Single(d => d.Name == "Kitchen actuator");
            ComObject comObject = kitchen.Hardware2Program.ApplicationProgram.ComObjects.First();
            DatapointSubtype percentage = root.CytezaMasterData.DatapointTypes[5u].DatapointSubtypes["DPST-5-1"];
            ((Cyteza.Ets.ObjectModel.Product.CommunicationObjectBase)comObject.DeagleObject).DatapointType.Add(percentage.TypedDeagleObject);

            Assert.Same(percentage, comObject.DatapointType.Single());
        }
    }
}
