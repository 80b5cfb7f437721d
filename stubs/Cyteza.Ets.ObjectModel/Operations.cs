/*
 * STAND-IN (object model): the editing operations of the engine. Each operation is checked with
 * Validate() (which changes nothing) and then run with Execute() or ExecuteReturnCreated(); a run is
 * one undo step of the project. New areas, lines, devices, group ranges and group addresses get
 * their addresses from an address strategy (Strategies.cs), by default the lowest free ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Ets.Common;
using Cyteza.Ets.Common.Types.Enumerations;
using Cyteza.Ets.Common.Types.Strategies;
using Cyteza.Ets.ObjectModel.Enumerations;
using Cyteza.Ets.ObjectModel.MasterData;
using Cyteza.Ets.ObjectModel.Operations.Strategies;
using Cyteza.Ets.ObjectModel.Project;
using Cyteza.Ets.ObjectModel.Project.GroupRanges;

namespace Cyteza.Ets.ObjectModel.Enumerations
{
    /// <summary>Why devices cannot be added to or moved into a place.</summary>
    public enum DeviceAddErrors
    {
        None,
        DeviceNotChildOfBuildingPart,
        DifferentPathOfBuilding,
        NoFreeAddress,
        NoProduct,
        DifferentProject
    }

    /// <summary>Why a data point type cannot be assigned.</summary>
    public enum DatapointTypeAssignmentErrors
    {
        None,
        AlreadyAssigned,
        SizeMismatch,
        NoCommunicationObject
    }
}

namespace Cyteza.Ets.ObjectModel.Operations
{
    /// <summary>The result of validating an operation: succeeded, or the reasons why not.</summary>
    public class ValidationResult
    {
        private readonly List<string> _errors = new List<string>();

        public bool Succeeded => _errors.Count == 0;

        public IEnumerable<string> Errors => _errors;

        internal void Fail(string error)
        {
            _errors.Add(error);
        }

        public override string ToString() => Succeeded ? "Succeeded" : string.Join("; ", _errors);
    }

    /// <summary>Validation, then execution as one undo step of the project.</summary>
    public abstract class Operation<TResult> where TResult : ValidationResult, new()
    {
        protected abstract Project.Project TargetProject { get; }

        protected abstract string Description { get; }

        protected abstract void Check(TResult result);

        protected abstract IEnumerable<DomObject> Run();

        public TResult Validate()
        {
            var result = new TResult();
            if (TargetProject == null)
            {
                result.Fail("The target is not part of a project.");
                return result;
            }
            Check(result);
            return result;
        }

        /// <summary>Runs the operation and returns the elements it created.</summary>
        public IList<DomObject> ExecuteReturnCreated()
        {
            TResult result = Validate();
            if (!result.Succeeded)
            {
                throw new InvalidOperationException(Description + ": " + result);
            }
            return TargetProject.InUndoStep(Description, () => Run().ToList());
        }

        public void Execute()
        {
            ExecuteReturnCreated();
        }

        /// <summary>Checks that the strategy has the addresses for the given number of new elements.</summary>
        internal static void CheckAddresses(ValidationResult result, IAddressStrategy strategy, int count)
        {
            if (strategy == null || strategy.AddressAllocation == AddressAllocations.Offset)
            {
                return;
            }
            IAddressStrategy trial = strategy.Clone();
            for (int i = 0; i < count; i++)
            {
                if (!trial.Next())
                {
                    result.Fail(string.Format("Only {0} of {1} addresses are free.", i, count));
                    return;
                }
                (trial as IAddressStrategyInternal)?.SetAddressAsUsed(trial.Address);
            }
        }

        /// <summary>The next address of the strategy, marked as used.</summary>
        internal static ushort TakeAddress(IAddressStrategy strategy)
        {
            if (!strategy.Next())
            {
                throw new InvalidOperationException("No free address is left.");
            }
            (strategy as IAddressStrategyInternal)?.SetAddressAsUsed(strategy.Address);
            return strategy.Address;
        }

        internal static void CheckName(ValidationResult result, string name, uint maxLength)
        {
            if (name != null && name.Length > maxLength)
            {
                result.Fail(string.Format("The name is longer than {0} characters.", maxLength));
            }
        }

        /// <summary>The name of the i-th of several new elements: "name_i" when more than one is made.</summary>
        internal static string NameOf(string name, int index, int count) => count > 1 && !string.IsNullOrEmpty(name) ? name + "_" + index : name;
    }

    /// <summary>Copies devices (with parameters, communication objects and, by the group address strategy, their links).</summary>
    internal sealed class DeviceCopier
    {
        private readonly GroupAddressStrategy _groupAddressStrategy;
        private readonly Dictionary<GroupAddress, GroupAddress> _copiedAddresses = new Dictionary<GroupAddress, GroupAddress>();

        internal DeviceCopier(GroupAddressStrategy groupAddressStrategy)
        {
            _groupAddressStrategy = groupAddressStrategy ?? GroupAddressStrategy.Keep();
        }

        internal Device Copy(Device source, Installation installation, Line line, ushort? address)
        {
            var copy = DeviceFactory.Create(installation, source.Product, source.Hardware2Program, source.Name);
            copy.Comment = source.Comment;
            copy.Description = source.Description;
            copy.Line = line;
            copy.Address = address;
            foreach (ParameterInstanceReference parameter in source.ParameterInstanceRefs)
            {
                copy.ParameterInstanceRefs.First(p => p.ParameterReference == parameter.ParameterReference).Value = parameter.Value;
            }
            foreach (CommunicationObjectInstanceReference comObject in source.ComObjectInstanceReferences)
            {
                var target = copy.ComObjectInstanceReferences.First(c => c.CommunicationObjectReference == comObject.CommunicationObjectReference);
                foreach (Connector connector in comObject.Connectors)
                {
                    GroupAddress groupAddress = Map(connector.GroupAddress);
                    if (groupAddress != null)
                    {
                        Links.Link(groupAddress, target).Send = connector.Send;
                    }
                }
            }
            return copy;
        }

        /// <summary>Copies a line with its devices into an area.</summary>
        internal Line CopyLine(Line source, Area area, ushort address)
        {
            var copy = new Line { Address = address, Name = source.Name, Comment = source.Comment, Description = source.Description, MediumType = source.MediumType };
            area.Lines.Add(copy);
            foreach (Device device in source.Devices.ToList())
            {
                Copy(device, area.ParentInstallation, copy, device.Address);
            }
            return copy;
        }

        private GroupAddress Map(GroupAddress source)
        {
            switch (_groupAddressStrategy.Kind)
            {
                case GroupAddressStrategy.Behavior.Keep:
                    return source;
                case GroupAddressStrategy.Behavior.DontCopy:
                    return null;
            }
            if (!_copiedAddresses.TryGetValue(source, out GroupAddress copy))
            {
                ushort address = _groupAddressStrategy.Kind == GroupAddressStrategy.Behavior.CreateNewWithOffset
                    ? (ushort)(source.Address + _groupAddressStrategy.Offset)
                    : Operation<ValidationResult>.TakeAddress(_groupAddressStrategy.AddressStrategy);
                copy = GroupAddressFactory.Create(_groupAddressStrategy.TargetRange, address, source.Name);
                copy.Description = source.Description;
                copy.Central = source.Central;
                _copiedAddresses.Add(source, copy);
            }
            return copy;
        }
    }

    /// <summary>Makes devices from a product and its program: one communication object and one parameter per reference.</summary>
    internal static class DeviceFactory
    {
        internal static Device Create(Installation installation, Product.Product product, Product.Hardware2Program hardware2Program, string name)
        {
            var device = new Device { Name = name, Product = product, Hardware2Program = hardware2Program, LastModified = DateTime.Now };
            installation.AddDevice(device);
            Product.ApplicationProgram program = hardware2Program?.ApplicationProgram;
            if (program != null)
            {
                foreach (Product.ParameterReference reference in program.ParameterReferences)
                {
                    var parameter = new ParameterInstanceReference(reference);
                    device.ParameterInstanceRefs.Add(parameter);
                    device.ActiveParameterInstanceRefs.Add(parameter);
                }
                foreach (Product.CommunicationObjectReference reference in program.CommunicationObjectReferences)
                {
                    var comObject = new CommunicationObjectInstanceReference(reference);
                    device.ComObjectInstanceReferences.Add(comObject);
                    device.ActiveCommunicationObjectInstanceRefs.Add(comObject);
                }
                foreach (Product.ApplicationBinaryData data in program.ApplicationBinaryDatas)
                {
                    device.BinaryDatas.Add(data.Name);
                }
            }
            return device;
        }
    }

    internal static class GroupAddressFactory
    {
        internal static GroupAddress Create(GroupRange range, ushort address, string name)
        {
            var groupAddress = new GroupAddress { Address = address, Name = name };
            if (range.ChildAddresses == null)
            {
                throw new InvalidOperationException(range + " holds no group addresses.");
            }
            range.ChildAddresses.Add(groupAddress);
            return groupAddress;
        }
    }

    /// <summary>Links and unlinks communication objects and group addresses.</summary>
    internal static class Links
    {
        internal static Connector Link(GroupAddress groupAddress, CommunicationObjectInstanceReference comObject)
        {
            Connector existing = comObject.Connectors.FirstOrDefault(c => c.GroupAddress == groupAddress);
            if (existing != null)
            {
                return existing;
            }
            var connector = new Connector { GroupAddress = groupAddress, Send = comObject.Connectors.Count == 0 };
            comObject.Connectors.Add(connector);
            groupAddress.Connectors.Add(connector);
            return connector;
        }

        internal static void Unlink(GroupAddress groupAddress, CommunicationObjectInstanceReference comObject)
        {
            foreach (Connector connector in comObject.Connectors.Where(c => c.GroupAddress == groupAddress).ToList())
            {
                groupAddress.Connectors.RemoveItem(connector);
                comObject.Connectors.Remove(connector);
            }
        }

        internal static void UnlinkAll(Device device)
        {
            foreach (CommunicationObjectInstanceReference comObject in device.ComObjectInstanceReferences)
            {
                foreach (Connector connector in comObject.Connectors.ToList())
                {
                    Unlink(connector.GroupAddress, comObject);
                }
            }
        }

        internal static void UnlinkAll(GroupAddress groupAddress)
        {
            foreach (Connector connector in groupAddress.Connectors.ToList())
            {
                Unlink(groupAddress, connector.Parent);
            }
        }
    }
}

namespace Cyteza.Ets.ObjectModel.Operations.AreaOperations
{
    public class AreaOperationValidationResult : ValidationResult
    {
    }

    public class AddAreasOperation : Operation<AreaOperationValidationResult>
    {
        private readonly Installation _installation;
        private readonly string _name;
        private readonly int _count;
        private readonly IAddressStrategy _strategy;

        public AddAreasOperation(Installation installation, int count) : this(installation, null, count)
        {
        }

        public AddAreasOperation(Installation installation, string name, int count, IAddressStrategy strategy = null)
        {
            _installation = installation;
            _name = name;
            _count = count;
            _strategy = strategy ?? AddressStrategy.CreateStrategy(installation.Areas, AddressAllocations.FirstFree, 0);
        }

        protected override Project.Project TargetProject => _installation?.ParentProject;

        protected override string Description => "Add areas";

        protected override void Check(AreaOperationValidationResult result)
        {
            CheckName(result, _name, Area.MaxNameLength);
            CheckAddresses(result, _strategy, _count);
        }

        protected override IEnumerable<DomObject> Run()
        {
            for (int i = 0; i < _count; i++)
            {
                var area = new Area { Address = TakeAddress(_strategy), Name = NameOf(_name, i, _count) };
                _installation.Areas.Add(area);
                // A new area comes with its main line (line 0, twisted pair).
                area.Lines.Add(new Line { Address = 0, Name = "Main line", MediumType = _installation.Root?.CytezaMasterData.MediumTypes.FirstOrDefault(m => m.Name == "TP") });
                yield return area;
            }
        }
    }

    public class CopyAreasOperation : Operation<AreaOperationValidationResult>
    {
        private readonly List<Area> _sources;
        private readonly Installation _installation;
        private readonly int _count;
        private readonly IAddressStrategy _strategy;
        private readonly GroupAddressStrategy _groupAddressStrategy;

        public CopyAreasOperation(IEnumerable<Area> sources, Installation installation, int count, IAddressStrategy strategy = null, GroupAddressStrategy groupAddressStrategy = null)
        {
            _sources = sources.ToList();
            _installation = installation;
            _count = count;
            _strategy = strategy ?? AddressStrategy.CreateStrategy(installation.Areas, AddressAllocations.FirstFree, 0);
            _groupAddressStrategy = groupAddressStrategy;
        }

        protected override Project.Project TargetProject => _installation?.ParentProject;

        protected override string Description => "Copy areas";

        protected override void Check(AreaOperationValidationResult result)
        {
            CheckAddresses(result, _strategy, _sources.Count * _count);
        }

        protected override IEnumerable<DomObject> Run()
        {
            var copier = new DeviceCopier(_groupAddressStrategy);
            var created = new List<DomObject>();
            for (int i = 0; i < _count; i++)
            {
                foreach (Area source in _sources)
                {
                    var area = new Area { Address = TakeAddress(_strategy), Name = source.Name, Comment = source.Comment, Description = source.Description };
                    _installation.Areas.Add(area);
                    foreach (Line line in source.Lines.ToList())
                    {
                        copier.CopyLine(line, area, line.Address);
                    }
                    created.Add(area);
                }
            }
            return created;
        }
    }

    public class DeleteAreasOperation : Operation<AreaOperationValidationResult>
    {
        private readonly List<Area> _areas;

        public DeleteAreasOperation(Area area) : this(new[] { area })
        {
        }

        public DeleteAreasOperation(IEnumerable<Area> areas)
        {
            _areas = areas.ToList();
        }

        protected override Project.Project TargetProject => _areas.FirstOrDefault()?.ParentProject;

        protected override string Description => "Delete areas";

        protected override void Check(AreaOperationValidationResult result)
        {
        }

        protected override IEnumerable<DomObject> Run()
        {
            foreach (Area area in _areas)
            {
                new LineOperations.DeleteLinesOperation(area.Lines.ToList()).DeleteWithDevices();
                area.ParentInstallation.Areas.Remove(area);
            }
            return Enumerable.Empty<DomObject>();
        }
    }
}

namespace Cyteza.Ets.ObjectModel.Operations.LineOperations
{
    public class LineOperationValidationResult : ValidationResult
    {
    }

    public class AddLinesOperation : Operation<LineOperationValidationResult>
    {
        private readonly Area _area;
        private readonly int _count;
        private readonly string _name;
        private readonly IAddressStrategy _strategy;

        public AddLinesOperation(Area area, int count, string name = null, IAddressStrategy strategy = null)
        {
            _area = area;
            _count = count;
            _name = name;
            _strategy = strategy ?? AddressStrategy.CreateStrategy(area.Lines, AddressAllocations.FirstFree, 0);
        }

        protected override Project.Project TargetProject => _area?.ParentProject;

        protected override string Description => "Add lines";

        protected override void Check(LineOperationValidationResult result)
        {
            CheckName(result, _name, Line.MaxNameLength);
            CheckAddresses(result, _strategy, _count);
        }

        protected override IEnumerable<DomObject> Run()
        {
            MediumType twistedPair = _area.Root?.CytezaMasterData.MediumTypes.FirstOrDefault(m => m.Name == "TP");
            for (int i = 0; i < _count; i++)
            {
                var line = new Line { Address = TakeAddress(_strategy), Name = NameOf(_name, i, _count), MediumType = twistedPair };
                _area.Lines.Add(line);
                yield return line;
            }
        }
    }

    public class CopyLinesOperation : Operation<LineOperationValidationResult>
    {
        private readonly List<Line> _sources;
        private readonly Area _area;
        private readonly int _count;
        private readonly IAddressStrategy _strategy;
        private readonly GroupAddressStrategy _groupAddressStrategy;

        public CopyLinesOperation(IEnumerable<Line> sources, Area area, int count, IAddressStrategy strategy = null, GroupAddressStrategy groupAddressStrategy = null)
        {
            _sources = sources.ToList();
            _area = area;
            _count = count;
            _strategy = strategy ?? AddressStrategy.CreateStrategy(area.Lines, AddressAllocations.FirstFree, 0);
            _groupAddressStrategy = groupAddressStrategy;
        }

        protected override Project.Project TargetProject => _area?.ParentProject;

        protected override string Description => "Copy lines";

        protected override void Check(LineOperationValidationResult result)
        {
            CheckAddresses(result, _strategy, _sources.Count * _count);
        }

        protected override IEnumerable<DomObject> Run()
        {
            var copier = new DeviceCopier(_groupAddressStrategy);
            var created = new List<DomObject>();
            for (int i = 0; i < _count; i++)
            {
                foreach (Line source in _sources)
                {
                    created.Add(copier.CopyLine(source, _area, TakeAddress(_strategy)));
                }
            }
            return created;
        }
    }

    public class DeleteLinesOperation : Operation<LineOperationValidationResult>
    {
        private readonly List<Line> _lines;

        public DeleteLinesOperation(Line line) : this(new[] { line })
        {
        }

        public DeleteLinesOperation(IEnumerable<Line> lines)
        {
            _lines = lines.ToList();
        }

        protected override Project.Project TargetProject => _lines.FirstOrDefault()?.ParentProject;

        protected override string Description => "Delete lines";

        protected override void Check(LineOperationValidationResult result)
        {
        }

        protected override IEnumerable<DomObject> Run()
        {
            DeleteWithDevices();
            return Enumerable.Empty<DomObject>();
        }

        /// <summary>Deletes the lines and the devices on them.</summary>
        internal void DeleteWithDevices()
        {
            foreach (Line line in _lines)
            {
                foreach (Device device in line.Devices.ToList())
                {
                    DeviceOperations.DeleteDevicesOperation.Delete(device);
                }
                line.Parent.Lines.Remove(line);
            }
        }
    }

    public class MoveLinesOperation : Operation<LineOperationValidationResult>
    {
        private readonly List<Line> _lines;
        private readonly Area _target;
        private readonly IAddressStrategy _strategy;

        public MoveLinesOperation(IEnumerable<Line> lines, Area target, IAddressStrategy strategy)
        {
            _lines = lines.ToList();
            _target = target;
            _strategy = strategy ?? AddressStrategy.CreateStrategy(target.Lines, AddressAllocations.FirstFree, 0);
        }

        protected override Project.Project TargetProject => _target?.ParentProject;

        protected override string Description => "Move lines";

        protected override void Check(LineOperationValidationResult result)
        {
            if (_lines.Any(l => l.ParentProject != TargetProject))
            {
                result.Fail("The lines are not in the target's project.");
            }
            CheckAddresses(result, _strategy, _lines.Count(l => l.Parent != _target));
        }

        protected override IEnumerable<DomObject> Run()
        {
            foreach (Line line in _lines.Where(l => l.Parent != _target))
            {
                List<Device> devices = line.Devices.ToList();
                line.Parent.Lines.Remove(line);
                foreach (Device device in devices)
                {
                    device.Line = null;
                }
                line.Address = TakeAddress(_strategy);
                _target.Lines.Add(line);
                foreach (Device device in devices)
                {
                    device.Line = line;
                }
            }
            return _lines;
        }
    }

    public class ChangeMediumTypeOfLineOperation : Operation<LineOperationValidationResult>
    {
        private readonly Line _line;
        private readonly MediumType _mediumType;

        public ChangeMediumTypeOfLineOperation(Line line, MediumType mediumType)
        {
            _line = line;
            _mediumType = mediumType;
        }

        protected override Project.Project TargetProject => _line?.ParentProject;

        protected override string Description => "Change medium type";

        protected override void Check(LineOperationValidationResult result)
        {
            if (_mediumType == null)
            {
                result.Fail("No medium type given.");
            }
        }

        protected override IEnumerable<DomObject> Run()
        {
            _line.MediumType = _mediumType;
            if (!_mediumType.SupportsDomainAddress)
            {
                _line.DomainAddress = 0;
            }
            return new DomObject[] { _line };
        }
    }
}

namespace Cyteza.Ets.ObjectModel.Operations.DeviceOperations
{
    public class DeviceOperationValidationResult : ValidationResult
    {
        public DeviceOperationValidationResult()
        {
        }

        public DeviceOperationValidationResult(DeviceAddErrors error, IEnumerable<Device> devices)
        {
            Error = error;
            Devices = devices.ToList();
            Fail(error + ": " + string.Join(", ", Devices.Select(d => d.DescriptiveText)));
        }

        public DeviceAddErrors Error { get; private set; }

        public IList<Device> Devices { get; private set; } = new List<Device>();

        internal void Fail(DeviceAddErrors error, IEnumerable<Device> devices)
        {
            Error = error;
            Devices = devices.ToList();
            Fail(error.ToString());
        }
    }

    public class CreateDeviceOperation : Operation<DeviceOperationValidationResult>
    {
        private readonly Installation _installation;
        private readonly ProjectRelatedDomObject _target;
        private readonly Product.Product _product;
        private readonly Product.Hardware2Program _hardware2Program;
        private readonly string _name;
        private readonly int _count;
        private readonly IAddressStrategy _strategy;

        public CreateDeviceOperation(Installation installation, ProjectRelatedDomObject target, Product.CatalogItem catalogItem, int count, IAddressStrategy strategy, IProgressCallback progress)
            : this(installation, target, catalogItem?.Product, catalogItem?.Hardware2Program, count, strategy, progress)
        {
            _name = catalogItem?.Name;
        }

        public CreateDeviceOperation(Installation installation, Line line, Product.Product product, Product.Hardware2Program hardware2Program, int count, IAddressStrategy strategy, IProgressCallback progress)
            : this(installation, (ProjectRelatedDomObject)line, product, hardware2Program, count, strategy, progress)
        {
        }

        private CreateDeviceOperation(Installation installation, ProjectRelatedDomObject target, Product.Product product, Product.Hardware2Program hardware2Program, int count, IAddressStrategy strategy, IProgressCallback progress)
        {
            _installation = installation;
            _target = target;
            _product = product;
            _hardware2Program = hardware2Program ?? product?.Parent?.Hardware2Programs.FirstOrDefault();
            _name = product?.Text;
            _count = count;
            _strategy = strategy;
        }

        protected override Project.Project TargetProject => _installation?.ParentProject;

        protected override string Description => "Add devices";

        /// <summary>The line the devices go on: the target line, else the line the strategy allocates on.</summary>
        private Line TargetLine => _target as Line ?? (_strategy?.Clone() as AddressStrategy)?.Scope as Line;

        protected override void Check(DeviceOperationValidationResult result)
        {
            if (_product == null)
            {
                result.Fail(DeviceAddErrors.NoProduct, new Device[0]);
                return;
            }
            if (TargetLine != null && _strategy != null)
            {
                CheckAddresses(result, _strategy, _count);
            }
        }

        protected override IEnumerable<DomObject> Run()
        {
            Line line = TargetLine;
            for (int i = 0; i < _count; i++)
            {
                Device device = DeviceFactory.Create(_installation, _product, _hardware2Program, _name);
                if (line != null)
                {
                    device.Line = line;
                    device.Address = _strategy == null || _strategy.AddressAllocation == AddressAllocations.Floating ? (ushort?)null : TakeAddress(_strategy);
                }
                device.Building = _target as BuildingPart;
                device.Trade = _target as Trade;
                yield return device;
            }
        }
    }

    public class CopyDevicesOperation : Operation<DeviceOperationValidationResult>
    {
        private readonly List<Device> _sources;
        private readonly ProjectRelatedDomObject _target;
        private readonly int _count;
        private readonly IAddressStrategy _strategy;
        private readonly GroupAddressStrategy _groupAddressStrategy;

        public CopyDevicesOperation(IEnumerable<Device> sources, ProjectRelatedDomObject target, int count, IAddressStrategy strategy, IProgressCallback progress)
            : this(sources, target, count, strategy, null, progress)
        {
        }

        public CopyDevicesOperation(IEnumerable<Device> sources, ProjectRelatedDomObject target, int count, IAddressStrategy strategy, GroupAddressStrategy groupAddressStrategy, IProgressCallback progress)
        {
            _sources = sources.ToList();
            _target = target;
            _count = count;
            _strategy = strategy;
            _groupAddressStrategy = groupAddressStrategy;
        }

        protected override Project.Project TargetProject => _target?.ParentProject;

        protected override string Description => "Copy devices";

        private Line TargetLine => _target as Line ?? (_strategy?.Clone() as AddressStrategy)?.Scope as Line;

        protected override void Check(DeviceOperationValidationResult result)
        {
            List<Device> foreign = _sources.Where(d => d.ParentProject != TargetProject).ToList();
            if (foreign.Count > 0)
            {
                result.Fail(DeviceAddErrors.DifferentProject, foreign);
                return;
            }
            if (_strategy != null && TargetLine != null)
            {
                CheckAddresses(result, _strategy, _sources.Count * _count);
            }
        }

        protected override IEnumerable<DomObject> Run()
        {
            var copier = new DeviceCopier(_groupAddressStrategy);
            Installation installation = _target as Installation ?? TargetLine?.Parent?.ParentInstallation ?? _sources[0].ParentInstallation;
            var created = new List<DomObject>();
            for (int i = 0; i < _count; i++)
            {
                foreach (Device source in _sources)
                {
                    Line line = TargetLine ?? source.Line;
                    ushort? address = _strategy != null && TargetLine != null
                        ? (_strategy.AddressAllocation == AddressAllocations.Offset ? (ushort?)(source.Address + _strategy.StartAddress * (i + 1)) : TakeAddress(_strategy))
                        : null;
                    Device copy = copier.Copy(source, installation, line, address);
                    copy.Building = _target as BuildingPart ?? source.Building;
                    copy.Trade = _target as Trade ?? source.Trade;
                    created.Add(copy);
                }
            }
            return created;
        }
    }

    public class DeleteDevicesOperation : Operation<DeviceOperationValidationResult>
    {
        private readonly List<Device> _devices;

        public DeleteDevicesOperation(Device device, IProgressCallback progress) : this(new[] { device }, progress)
        {
        }

        public DeleteDevicesOperation(IEnumerable<Device> devices, IProgressCallback progress)
        {
            _devices = devices.ToList();
        }

        protected override Project.Project TargetProject => _devices.FirstOrDefault()?.ParentProject;

        protected override string Description => "Delete devices";

        protected override void Check(DeviceOperationValidationResult result)
        {
        }

        protected override IEnumerable<DomObject> Run()
        {
            foreach (Device device in _devices)
            {
                Delete(device);
            }
            return Enumerable.Empty<DomObject>();
        }

        internal static void Delete(Device device)
        {
            Links.UnlinkAll(device);
            device.ParentInstallation.RemoveDevice(device);
        }
    }

    /// <summary>Moves devices onto a line (new addresses), into a building part or trade, or off their line.</summary>
    public class MoveDevicesOperation : Operation<DeviceOperationValidationResult>
    {
        private readonly List<Device> _devices;
        private readonly DomObject _target;
        private readonly IAddressStrategy _strategy;

        public MoveDevicesOperation(IEnumerable<Device> devices, DomObject target, IAddressStrategy strategy = null, IProgressCallback progress = null)
        {
            _devices = devices.ToList();
            _target = target;
            _strategy = strategy ?? (target is Line line ? AddressStrategy.CreateStrategy(line, AddressAllocations.FirstFree, 0) : null);
        }

        protected override Project.Project TargetProject => (_target as ProjectRelatedDomObject)?.ParentProject ?? _target?.OwningProject;

        protected override string Description => "Move devices";

        protected override void Check(DeviceOperationValidationResult result)
        {
            List<Device> foreign = _devices.Where(d => d.ParentProject != TargetProject).ToList();
            if (foreign.Count > 0)
            {
                result.Fail(DeviceAddErrors.DifferentProject, foreign);
                return;
            }
            if (_target is Line line)
            {
                CheckAddresses(result, _strategy, _devices.Count(d => d.Line != line));
            }
        }

        protected override IEnumerable<DomObject> Run()
        {
            foreach (Device device in _devices)
            {
                switch (_target)
                {
                    case Line line when device.Line != line:
                        device.Line = line;
                        device.Address = _strategy.AddressAllocation == AddressAllocations.Floating ? (ushort?)null : TakeAddress(_strategy);
                        break;
                    case BuildingPart buildingPart:
                        device.Building = buildingPart;
                        break;
                    case Trade trade:
                        device.Trade = trade;
                        break;
                    case UnassignedDevices _:
                        device.Line = null;
                        device.Address = null;
                        break;
                }
            }
            return _devices;
        }
    }
}

namespace Cyteza.Ets.ObjectModel.Operations.GroupAddressOperations
{
    public class GroupAddressOperationValidationResult : ValidationResult
    {
    }

    public class LinkGroupAddressesValidationResult : GroupAddressOperationValidationResult
    {
    }

    public class AddGroupAddressesOperation : Operation<GroupAddressOperationValidationResult>
    {
        private readonly GroupRange _range;
        private readonly int _count;
        private readonly string _name;
        private readonly IAddressStrategy _strategy;

        public AddGroupAddressesOperation(GroupRange range, int count, string name = null, IAddressStrategy strategy = null)
        {
            _range = range;
            _count = count;
            _name = name;
            _strategy = strategy ?? (range != null ? AddressStrategy.CreateStrategy(range, AddressAllocations.FirstFree, 0) : null);
        }

        protected override Project.Project TargetProject => _range?.ParentProject;

        protected override string Description => "Add group addresses";

        protected override void Check(GroupAddressOperationValidationResult result)
        {
            if (_range.ChildAddresses == null)
            {
                result.Fail(_range + " holds no group addresses.");
                return;
            }
            CheckName(result, _name, GroupAddress.MaxNameLength);
            CheckAddresses(result, _strategy, _count);
        }

        protected override IEnumerable<DomObject> Run()
        {
            for (int i = 0; i < _count; i++)
            {
                yield return GroupAddressFactory.Create(_range, TakeAddress(_strategy), NameOf(_name, i, _count));
            }
        }
    }

    public class CopyGroupAddressesOperation : Operation<GroupAddressOperationValidationResult>
    {
        private readonly List<GroupAddress> _sources;
        private readonly GroupRange _range;
        private readonly int _count;
        private readonly IAddressStrategy _strategy;

        public CopyGroupAddressesOperation(IEnumerable<GroupAddress> sources, GroupRange range, int count, IAddressStrategy strategy = null)
        {
            _sources = sources.ToList();
            _range = range;
            _count = count;
            _strategy = strategy ?? AddressStrategy.CreateStrategy(range, AddressAllocations.FirstFree, 0);
        }

        protected override Project.Project TargetProject => _range?.ParentProject;

        protected override string Description => "Copy group addresses";

        protected override void Check(GroupAddressOperationValidationResult result)
        {
            CheckAddresses(result, _strategy, _sources.Count * _count);
        }

        protected override IEnumerable<DomObject> Run()
        {
            var created = new List<DomObject>();
            for (int i = 0; i < _count; i++)
            {
                foreach (GroupAddress source in _sources)
                {
                    ushort address = _strategy.AddressAllocation == AddressAllocations.Offset
                        ? (ushort)(source.Address + _strategy.StartAddress * (i + 1))
                        : TakeAddress(_strategy);
                    GroupAddress copy = GroupAddressFactory.Create(_range, address, source.Name);
                    copy.Description = source.Description;
                    copy.Central = source.Central;
                    created.Add(copy);
                }
            }
            return created;
        }
    }

    public class DeleteGroupAddressesOperation : Operation<GroupAddressOperationValidationResult>
    {
        private readonly List<GroupAddress> _addresses;

        public DeleteGroupAddressesOperation(GroupAddress address) : this(new[] { address })
        {
        }

        public DeleteGroupAddressesOperation(IEnumerable<GroupAddress> addresses)
        {
            _addresses = addresses.ToList();
        }

        protected override Project.Project TargetProject => _addresses.FirstOrDefault()?.ParentProject;

        protected override string Description => "Delete group addresses";

        protected override void Check(GroupAddressOperationValidationResult result)
        {
        }

        protected override IEnumerable<DomObject> Run()
        {
            foreach (GroupAddress address in _addresses)
            {
                Delete(address);
            }
            return Enumerable.Empty<DomObject>();
        }

        internal static void Delete(GroupAddress address)
        {
            Links.UnlinkAll(address);
            address.GroupRange.ChildAddresses.RemoveItem(address);
        }
    }

    public class MoveGroupAddressOperation : Operation<GroupAddressOperationValidationResult>
    {
        private readonly List<GroupAddress> _addresses;
        private readonly GroupRange _target;
        private readonly IAddressStrategy _strategy;

        public MoveGroupAddressOperation(IEnumerable<GroupAddress> addresses, GroupRange target, IAddressStrategy strategy)
        {
            _addresses = addresses.ToList();
            _target = target;
            _strategy = strategy ?? AddressStrategy.CreateStrategy(target, AddressAllocations.FirstFree, 0);
        }

        protected override Project.Project TargetProject => _target?.ParentProject;

        protected override string Description => "Move group addresses";

        protected override void Check(GroupAddressOperationValidationResult result)
        {
            if (_target.ChildAddresses == null)
            {
                result.Fail(_target + " holds no group addresses.");
                return;
            }
            CheckAddresses(result, _strategy, _addresses.Count(a => a.GroupRange != _target));
        }

        protected override IEnumerable<DomObject> Run()
        {
            foreach (GroupAddress address in _addresses.Where(a => a.GroupRange != _target))
            {
                address.GroupRange.ChildAddresses.RemoveItem(address);
                address.Address = _strategy.AddressAllocation == AddressAllocations.Offset ? (ushort)(address.Address + _strategy.StartAddress) : TakeAddress(_strategy);
                _target.ChildAddresses.Add(address);
            }
            return _addresses;
        }
    }

    public class LinkGroupAddressesOperation : Operation<LinkGroupAddressesValidationResult>
    {
        private readonly List<GroupAddress> _addresses;
        private readonly List<CommunicationObjectInstanceReference> _comObjects;

        public LinkGroupAddressesOperation(IEnumerable<GroupAddress> addresses, IEnumerable<CommunicationObjectInstanceReference> comObjects, IProgressCallback progress = null)
        {
            _addresses = addresses.ToList();
            _comObjects = comObjects.ToList();
        }

        protected override Project.Project TargetProject => _addresses.FirstOrDefault()?.ParentProject;

        protected override string Description => "Link group addresses";

        protected override void Check(LinkGroupAddressesValidationResult result)
        {
            foreach (CommunicationObjectInstanceReference comObject in _comObjects)
            {
                if (comObject.ParentProject != TargetProject)
                {
                    result.Fail(comObject.Text + " is not in the group addresses' project.");
                }
            }
        }

        protected override IEnumerable<DomObject> Run()
        {
            var created = new List<DomObject>();
            foreach (CommunicationObjectInstanceReference comObject in _comObjects)
            {
                foreach (GroupAddress address in _addresses)
                {
                    created.Add(Links.Link(address, comObject));
                }
            }
            return created;
        }
    }

    public class UnlinkGroupAddressOperation : Operation<LinkGroupAddressesValidationResult>
    {
        private readonly List<Tuple<GroupAddress, CommunicationObjectInstanceReference>> _links;

        public UnlinkGroupAddressOperation(IEnumerable<GroupAddress> addresses, CommunicationObjectInstanceReference comObject, IProgressCallback progress = null)
        {
            _links = addresses.Select(a => Tuple.Create(a, comObject)).ToList();
        }

        public UnlinkGroupAddressOperation(IEnumerable<CommunicationObjectInstanceReference> comObjects, GroupAddress address)
        {
            _links = comObjects.Select(c => Tuple.Create(address, c)).ToList();
        }

        protected override Project.Project TargetProject => _links.FirstOrDefault()?.Item1.ParentProject;

        protected override string Description => "Unlink group addresses";

        protected override void Check(LinkGroupAddressesValidationResult result)
        {
            foreach (Tuple<GroupAddress, CommunicationObjectInstanceReference> link in _links)
            {
                if (!link.Item2.Connectors.Any(c => c.GroupAddress == link.Item1))
                {
                    result.Fail(link.Item2.Text + " is not linked to " + link.Item1);
                }
            }
        }

        protected override IEnumerable<DomObject> Run()
        {
            foreach (Tuple<GroupAddress, CommunicationObjectInstanceReference> link in _links)
            {
                Links.Unlink(link.Item1, link.Item2);
            }
            return Enumerable.Empty<DomObject>();
        }
    }
}

namespace Cyteza.Ets.ObjectModel.Operations.GroupRangeOperations
{
    public class GroupRangeOperationValidationResult : ValidationResult
    {
    }

    /// <summary>Adds group ranges of the project's style: main groups, middle groups, or free ranges.</summary>
    public class AddGroupRangesOperation : Operation<GroupRangeOperationValidationResult>
    {
        private readonly RefCollection<GroupRange> _collection;
        private readonly int _count;
        private readonly string _name;
        private readonly IAddressStrategy _strategy;

        public AddGroupRangesOperation(RefCollection<GroupRange> collection, uint count, string name, IAddressStrategy strategy)
        {
            _collection = collection;
            _count = (int)count;
            _name = name;
            _strategy = strategy ?? AddressStrategy.CreateStrategy(collection, AddressAllocations.FirstFree, 0);
        }

        protected override Project.Project TargetProject => _collection?.ParentInternal?.OwningProject;

        protected override string Description => "Add group ranges";

        protected override void Check(GroupRangeOperationValidationResult result)
        {
            CheckName(result, _name, GroupRange.MaxNameLength);
            CheckAddresses(result, _strategy, _count);
        }

        protected override IEnumerable<DomObject> Run()
        {
            GroupAddressStyle style = TargetProject.GroupAddressStyle;
            GroupRange parent = _collection.ParentInternal as GroupRange;
            for (int i = 0; i < _count; i++)
            {
                ushort start = TakeAddress(_strategy);
                GroupRange range = style == GroupAddressStyle.Free ? new FreeGroupRange()
                    : parent is ThreeLevelMainGroup ? new ThreeLevelMiddleGroup()
                    : style == GroupAddressStyle.ThreeLevel ? (GroupRange)new ThreeLevelMainGroup()
                    : new TwoLevelMainGroup();
                range.Name = NameOf(_name, i, _count);
                range.RangeStart = start;
                range.RangeEnd = (ushort)Math.Min(start + _strategy.StepWidth - 1, ushort.MaxValue);
                _collection.InsertItem(range);
                yield return range;
            }
        }
    }

    public class CopyGroupRangesOperation : Operation<GroupRangeOperationValidationResult>
    {
        private readonly List<GroupRange> _sources;
        private readonly ReadOnlyDomCollection _target;
        private readonly int _count;
        private readonly IAddressStrategy _strategy;

        public CopyGroupRangesOperation(IEnumerable<GroupRange> sources, ReadOnlyDomCollection target, uint count, IAddressStrategy strategy)
        {
            _sources = sources.ToList();
            _target = target;
            _count = (int)count;
            _strategy = strategy ?? AddressStrategy.CreateStrategy(target, AddressAllocations.FirstFree, 0);
        }

        protected override Project.Project TargetProject => _target?.ParentInternal?.OwningProject;

        protected override string Description => "Copy group ranges";

        protected override void Check(GroupRangeOperationValidationResult result)
        {
            CheckAddresses(result, _strategy, _sources.Count * _count);
        }

        protected override IEnumerable<DomObject> Run()
        {
            var created = new List<DomObject>();
            for (int i = 0; i < _count; i++)
            {
                foreach (GroupRange source in _sources)
                {
                    ushort start = TakeAddress(_strategy);
                    GroupRange copy = CopyRange(source, start - source.RangeStart);
                    _target.InsertItem(copy);
                    created.Add(copy);
                }
            }
            return created;
        }

        /// <summary>A copy of the range with its sub-ranges and addresses, moved by the offset.</summary>
        private static GroupRange CopyRange(GroupRange source, int offset)
        {
            var copy = (GroupRange)Activator.CreateInstance(source.GetType(), true);
            copy.Name = source.Name;
            copy.Description = source.Description;
            copy.Comment = source.Comment;
            copy.RangeStart = (ushort)(source.RangeStart + offset);
            copy.RangeEnd = (ushort)(source.RangeEnd + offset);
            if (source.ChildRanges != null)
            {
                foreach (GroupRange child in source.ChildRanges)
                {
                    copy.ChildRanges.InsertItem(CopyRange(child, offset));
                }
            }
            if (source.ChildAddresses != null)
            {
                foreach (GroupAddress address in source.ChildAddresses)
                {
                    GroupAddressFactory.Create(copy, (ushort)(address.Address + offset), address.Name).Description = address.Description;
                }
            }
            return copy;
        }
    }

    public class DeleteGroupRangesOperation : Operation<GroupRangeOperationValidationResult>
    {
        private readonly List<GroupRange> _ranges;

        public DeleteGroupRangesOperation(GroupRange range) : this(new[] { range })
        {
        }

        public DeleteGroupRangesOperation(IEnumerable<GroupRange> ranges)
        {
            _ranges = ranges.ToList();
        }

        protected override Project.Project TargetProject => _ranges.FirstOrDefault()?.ParentProject;

        protected override string Description => "Delete group ranges";

        protected override void Check(GroupRangeOperationValidationResult result)
        {
        }

        protected override IEnumerable<DomObject> Run()
        {
            foreach (GroupRange range in _ranges)
            {
                foreach (GroupAddress address in range.AllGroupAddressesInRange)
                {
                    GroupAddressOperations.DeleteGroupAddressesOperation.Delete(address);
                }
                Owner(range).RemoveItem(range);
            }
            return Enumerable.Empty<DomObject>();
        }

        internal static ReadOnlyDomCollection Owner(GroupRange range) =>
            range.ParentGroupRange?.ChildRanges ?? (ReadOnlyDomCollection)range.ParentInstallation.GroupRanges;
    }

    public class MoveGroupRangeOperation : Operation<GroupRangeOperationValidationResult>
    {
        private readonly ReadOnlyDomCollection _target;
        private readonly List<GroupRange> _ranges;
        private readonly IAddressStrategy _strategy;

        public MoveGroupRangeOperation(ReadOnlyDomCollection target, IEnumerable<GroupRange> ranges, IAddressStrategy strategy, IProgressCallback progress = null)
        {
            _target = target;
            _ranges = ranges.ToList();
            _strategy = strategy ?? AddressStrategy.CreateStrategy(target, AddressAllocations.FirstFree, 0);
        }

        protected override Project.Project TargetProject => _target?.ParentInternal?.OwningProject;

        protected override string Description => "Move group ranges";

        protected override void Check(GroupRangeOperationValidationResult result)
        {
            CheckAddresses(result, _strategy, _ranges.Count(r => !_target.Contains(r)));
        }

        protected override IEnumerable<DomObject> Run()
        {
            foreach (GroupRange range in _ranges.Where(r => !_target.Contains(r)))
            {
                DeleteGroupRangesOperation.Owner(range).RemoveItem(range);
                int offset = TakeAddress(_strategy) - range.RangeStart;
                Shift(range, offset);
                _target.InsertItem(range);
            }
            return _ranges;
        }

        private static void Shift(GroupRange range, int offset)
        {
            range.RangeStart = (ushort)(range.RangeStart + offset);
            range.RangeEnd = (ushort)(range.RangeEnd + offset);
            foreach (GroupAddress address in range.ChildAddresses ?? Enumerable.Empty<GroupAddress>())
            {
                address.Address = (ushort)(address.Address + offset);
            }
            foreach (GroupRange child in range.ChildRanges ?? Enumerable.Empty<GroupRange>())
            {
                Shift(child, offset);
            }
        }
    }
}

namespace Cyteza.Ets.ObjectModel.Operations.BuildingOperations
{
    public class AddBuildingPartOperation : Operation<ValidationResult>
    {
        private readonly RefCollection<BuildingPart> _collection;
        private readonly BuildingPartType _type;
        private readonly int _count;
        private readonly string _name;

        public AddBuildingPartOperation(RefCollection<BuildingPart> collection, BuildingPartType type, int count, string name = null)
        {
            _collection = collection;
            _type = type;
            _count = count;
            _name = name;
        }

        protected override Project.Project TargetProject => _collection?.ParentInternal?.OwningProject;

        protected override string Description => "Add building parts";

        protected override void Check(ValidationResult result)
        {
            CheckName(result, _name, BuildingPart.MaxNameLength);
        }

        protected override IEnumerable<DomObject> Run()
        {
            for (int i = 0; i < _count; i++)
            {
                var part = new BuildingPart { Type = _type, Name = NameOf(_name ?? _type.ToString(), i, _count) };
                _collection.InsertItem(part);
                yield return part;
            }
        }
    }

    public class CopyBuildingPartsOperation : Operation<ValidationResult>
    {
        private readonly List<BuildingPart> _sources;
        private readonly ProjectRelatedDomObject _target;
        private readonly int _count;
        private readonly GroupAddressStrategy _groupAddressStrategy;

        public CopyBuildingPartsOperation(IEnumerable<BuildingPart> sources, ProjectRelatedDomObject target, int count, GroupAddressStrategy groupAddressStrategy = null)
        {
            _sources = sources.ToList();
            _target = target;
            _count = count;
            _groupAddressStrategy = groupAddressStrategy;
        }

        protected override Project.Project TargetProject => _target?.ParentProject;

        protected override string Description => "Copy building parts";

        protected override void Check(ValidationResult result)
        {
            if (!(_target is BuildingPart) && !(_target is Installation))
            {
                result.Fail("Building parts go into a building part or an installation.");
            }
        }

        protected override IEnumerable<DomObject> Run()
        {
            var copier = new DeviceCopier(_groupAddressStrategy);
            var created = new List<DomObject>();
            for (int i = 0; i < _count; i++)
            {
                foreach (BuildingPart source in _sources)
                {
                    created.Add(Copy(source, (_target as BuildingPart)?.BuildingParts ?? ((Installation)_target).Buildings, copier));
                }
            }
            return created;
        }

        private static BuildingPart Copy(BuildingPart source, BuildingPartCollection target, DeviceCopier copier)
        {
            var copy = new BuildingPart { Name = source.Name, Number = source.Number, Type = source.Type, Comment = source.Comment, Description = source.Description };
            target.InsertItem(copy);
            foreach (Device device in source.Devices.ToList())
            {
                Device deviceCopy = copier.Copy(device, device.ParentInstallation, device.Line, null);
                deviceCopy.Building = copy;
            }
            foreach (BuildingPart child in source.BuildingParts)
            {
                Copy(child, copy.BuildingParts, copier);
            }
            return copy;
        }
    }

    public class DeleteBuildingPartOperation : Operation<ValidationResult>
    {
        private readonly List<BuildingPart> _parts;

        public DeleteBuildingPartOperation(BuildingPart part) : this(new[] { part })
        {
        }

        public DeleteBuildingPartOperation(IEnumerable<BuildingPart> parts)
        {
            _parts = parts.ToList();
        }

        protected override Project.Project TargetProject => _parts.FirstOrDefault()?.ParentProject;

        protected override string Description => "Delete building parts";

        protected override void Check(ValidationResult result)
        {
        }

        protected override IEnumerable<DomObject> Run()
        {
            foreach (BuildingPart part in _parts)
            {
                Delete(part);
            }
            return Enumerable.Empty<DomObject>();
        }

        /// <summary>Deletes the part; its devices stay in the installation, without a building part.</summary>
        private static void Delete(BuildingPart part)
        {
            foreach (BuildingPart child in part.BuildingParts.ToList())
            {
                Delete(child);
            }
            foreach (Device device in part.Devices.ToList())
            {
                device.Building = null;
            }
            ((ReadOnlyDomCollection)part.ParentBuildingPart?.BuildingParts ?? part.ParentInstallation.Buildings).RemoveItem(part);
        }
    }

    public class MoveBuildingPartOperation : Operation<ValidationResult>
    {
        private readonly List<BuildingPart> _parts;
        private readonly ProjectRelatedDomObject _target;

        public MoveBuildingPartOperation(IEnumerable<BuildingPart> parts, ProjectRelatedDomObject target)
        {
            _parts = parts.ToList();
            _target = target;
        }

        protected override Project.Project TargetProject => _target?.ParentProject;

        protected override string Description => "Move building parts";

        protected override void Check(ValidationResult result)
        {
            for (DomObject current = _target; current != null; current = current.ParentInternal)
            {
                if (_parts.Contains(current))
                {
                    result.Fail("A building part cannot move into itself.");
                    return;
                }
            }
        }

        protected override IEnumerable<DomObject> Run()
        {
            BuildingPartCollection target = (_target as BuildingPart)?.BuildingParts ?? ((Installation)_target).Buildings;
            foreach (BuildingPart part in _parts)
            {
                ((ReadOnlyDomCollection)part.ParentBuildingPart?.BuildingParts ?? part.ParentInstallation.Buildings).RemoveItem(part);
                target.InsertItem(part);
            }
            return _parts;
        }
    }
}

namespace Cyteza.Ets.ObjectModel.Operations.TradeOperations
{
    public class TradeOperationValidationResult : ValidationResult
    {
    }

    public class AddTradeOperation : Operation<TradeOperationValidationResult>
    {
        private readonly RefCollection<Trade> _collection;
        private readonly int _count;
        private readonly string _name;

        public AddTradeOperation(RefCollection<Trade> collection, string name, IProgressCallback progress) : this(collection, 1, name, progress)
        {
        }

        public AddTradeOperation(RefCollection<Trade> collection, int count, string name, IProgressCallback progress)
        {
            _collection = collection;
            _count = count;
            _name = name;
        }

        protected override Project.Project TargetProject => _collection?.ParentInternal?.OwningProject;

        protected override string Description => "Add trades";

        protected override void Check(TradeOperationValidationResult result)
        {
            CheckName(result, _name, Trade.MaxNameLength);
        }

        protected override IEnumerable<DomObject> Run()
        {
            for (int i = 0; i < _count; i++)
            {
                var trade = new Trade { Name = NameOf(_name ?? "Trade", i, _count) };
                _collection.InsertItem(trade);
                yield return trade;
            }
        }
    }

    public class CopyTradesOperation : Operation<TradeOperationValidationResult>
    {
        private readonly List<Trade> _sources;
        private readonly ProjectRelatedDomObject _target;
        private readonly int _count;
        private readonly GroupAddressStrategy _groupAddressStrategy;

        public CopyTradesOperation(IEnumerable<Trade> sources, ProjectRelatedDomObject target, int count, GroupAddressStrategy groupAddressStrategy, IProgressCallback progress)
        {
            _sources = sources.ToList();
            _target = target;
            _count = count;
            _groupAddressStrategy = groupAddressStrategy;
        }

        protected override Project.Project TargetProject => _target?.ParentProject;

        protected override string Description => "Copy trades";

        protected override void Check(TradeOperationValidationResult result)
        {
            if (!(_target is Trade) && !(_target is Installation))
            {
                result.Fail("Trades go into a trade or an installation.");
            }
        }

        protected override IEnumerable<DomObject> Run()
        {
            var copier = new DeviceCopier(_groupAddressStrategy);
            var created = new List<DomObject>();
            for (int i = 0; i < _count; i++)
            {
                foreach (Trade source in _sources)
                {
                    created.Add(Copy(source, (_target as Trade)?.Trades ?? ((Installation)_target).Trades, copier));
                }
            }
            return created;
        }

        private static Trade Copy(Trade source, TradeCollection target, DeviceCopier copier)
        {
            var copy = new Trade { Name = source.Name, Number = source.Number, Comment = source.Comment, Description = source.Description };
            target.InsertItem(copy);
            foreach (Device device in source.Devices.ToList())
            {
                copier.Copy(device, device.ParentInstallation, device.Line, null).Trade = copy;
            }
            foreach (Trade child in source.Trades)
            {
                Copy(child, copy.Trades, copier);
            }
            return copy;
        }
    }

    public class DeleteTradeOperation : Operation<TradeOperationValidationResult>
    {
        private readonly List<Trade> _trades;

        public DeleteTradeOperation(Trade trade, IProgressCallback progress) : this(new[] { trade }, progress)
        {
        }

        public DeleteTradeOperation(IEnumerable<Trade> trades, IProgressCallback progress)
        {
            _trades = trades.ToList();
        }

        protected override Project.Project TargetProject => _trades.FirstOrDefault()?.ParentProject;

        protected override string Description => "Delete trades";

        protected override void Check(TradeOperationValidationResult result)
        {
        }

        protected override IEnumerable<DomObject> Run()
        {
            foreach (Trade trade in _trades)
            {
                Delete(trade);
            }
            return Enumerable.Empty<DomObject>();
        }

        private static void Delete(Trade trade)
        {
            foreach (Trade child in trade.Trades.ToList())
            {
                Delete(child);
            }
            foreach (Device device in trade.Devices.ToList())
            {
                device.Trade = null;
            }
            ((ReadOnlyDomCollection)trade.ParentTrade?.Trades ?? trade.ParentInstallation.Trades).RemoveItem(trade);
        }
    }

    public class MoveTradeOperation : Operation<TradeOperationValidationResult>
    {
        private readonly List<Trade> _trades;
        private readonly ProjectRelatedDomObject _target;

        public MoveTradeOperation(IEnumerable<Trade> trades, ProjectRelatedDomObject target, IProgressCallback progress)
        {
            _trades = trades.ToList();
            _target = target;
        }

        protected override Project.Project TargetProject => _target?.ParentProject;

        protected override string Description => "Move trades";

        protected override void Check(TradeOperationValidationResult result)
        {
            for (DomObject current = _target; current != null; current = current.ParentInternal)
            {
                if (_trades.Contains(current))
                {
                    result.Fail("A trade cannot move into itself.");
                    return;
                }
            }
        }

        protected override IEnumerable<DomObject> Run()
        {
            TradeCollection target = (_target as Trade)?.Trades ?? ((Installation)_target).Trades;
            foreach (Trade trade in _trades)
            {
                ((ReadOnlyDomCollection)trade.ParentTrade?.Trades ?? trade.ParentInstallation.Trades).RemoveItem(trade);
                target.InsertItem(trade);
            }
            return _trades;
        }
    }
}
