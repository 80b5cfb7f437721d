using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Extension.NGFC.Devices;
using lanleLor.Base;
using lanleLor.Base.ViewModels;
using Microsoft.Practices.Prism.Events;

namespace Extension.NGFC.ViewModels.Overview
{
    /// <summary>One cell of an overview row: the value shown for one output.</summary>
    public class CellContent : NotifyPropertyChanged
    {
        private object _value;
        private bool _isEnabled;

        public CellContent(byte associatedOutput)
        {
            AssociatedOutput = associatedOutput;
        }

        public byte AssociatedOutput { get; }

        public object Value
        {
            get => _value;
            set { _value = value; OnPropertyChanged(); }
        }

        /// <summary>Whether the output is one the row applies to.</summary>
        public bool IsEnabled
        {
            get => _isEnabled;
            set { _isEnabled = value; OnPropertyChanged(); }
        }
    }

    /// <summary>
    /// A row with one cell per available output of the device. A cell of an output the row applies to
    /// gets its value from the row's value function; the other cells stay empty and disabled.
    /// </summary>
    public class ValuesRow<T> : OverviewRowBase
    {
        private readonly HashSet<byte> _enabledOutputs;

        public ValuesRow(NgfcDevice device, string header, IEnumerable<byte> enabledOutputs, Func<int, T> valueInitializer, RowCategory rowCategory)
            : base(device, header)
        {
            RowCategory = rowCategory;
            _enabledOutputs = new HashSet<byte>(enabledOutputs ?? Enumerable.Empty<byte>());
            Cells = new ObservableCollection<CellContent<T>>(device.GetAvailableOutputs().Select(output => new CellContent<T>(output)));
            Update(_enabledOutputs, valueInitializer);
        }

        public RowCategory RowCategory { get; }

        public ObservableCollection<CellContent<T>> Cells { get; }

        /// <summary>Recomputes the cells of the given outputs.</summary>
        public void Update(IEnumerable<byte> outputs, Func<int, T> valueFunction)
        {
            if (valueFunction == null)
                return;
            foreach (var output in outputs)
            {
                var cell = Cells.FirstOrDefault(c => c.AssociatedOutput == output);
                if (cell == null)
                    continue;
                cell.IsEnabled = _enabledOutputs.Contains(output);
                cell.Value = cell.IsEnabled ? valueFunction(output) : default(T);
            }
        }
    }

    /// <summary>A row of texts (application, heights, sector addresses).</summary>
    public class TextRow : ValuesRow<string>
    {
        public TextRow(NgfcDevice device, string header, IEnumerable<byte> enabledOutputs, Func<int, string> valueInitializer, RowCategory rowCategory)
            : base(device, header, enabledOutputs, valueInitializer, rowCategory)
        {
        }
    }

    /// <summary>A row of statuses shown as coloured marks (motor in motion, ventilation flap, blocked outputs).</summary>
    public class StatusRow : ValuesRow<Status>
    {
        public StatusRow(NgfcDevice device, string header, IEnumerable<byte> enabledOutputs, Func<int, Status> valueInitializer, RowCategory rowCategory)
            : base(device, header, enabledOutputs, valueInitializer, rowCategory)
        {
        }
    }

    /// <summary>A heading between groups of rows.</summary>
    public class HeaderRow : OverviewRowBase
    {
        public HeaderRow(NgfcDevice device, string header) : base(device, header)
        {
        }
    }

    /// <summary>
    /// The move buttons of one output: up/stop/down for a blind or shutter, off/on for a switch
    /// (ventilation flap). The event aggregator is the callers' and is not used here.
    /// </summary>
    public class Buttons : NotifyPropertyChanged
    {
        public Buttons(Action up, Action stop, Action down, Visibility visibility, IEventAggregator eventAggregator)
        {
            UpCommand = Create(up);
            StopCommand = Create(stop);
            DownCommand = Create(down);
            Visibility = visibility;
            StopVisibility = stop == null ? Visibility.Collapsed : visibility;
        }

        public Buttons(Action off, Action on, Visibility visibility, IEventAggregator eventAggregator)
            : this(off, null, on, visibility, eventAggregator)
        {
        }

        public ICommand UpCommand { get; }
        public ICommand StopCommand { get; }
        public ICommand DownCommand { get; }
        public Visibility Visibility { get; }
        public Visibility StopVisibility { get; }

        private static ICommand Create(Action action)
        {
            return action == null ? null : new DelegateBasedCommand(action);
        }
    }
}
