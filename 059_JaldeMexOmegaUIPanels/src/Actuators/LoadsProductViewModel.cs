/*
 * Wraps one power device as a catalog entry. It shows the load's name as model and label, a
 * location path as the small label, the abbreviations of its datapoints in order, and an icon.
 * Entries are ordered through CompareTo, which compares names with the injected helper's
 * CompareStringsWithDigit.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Omega.Common.Controls.Catalog;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Library.Products;
using Welsaria.Omega.Core.Library.ChannelTypes;
using Welsaria.Omega.Core.Library;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.UI.Panels.Actuators
{
    public class LoadsProductViewModel : CatalogProductViewModel, IComparable
    {
        private string name;
        private PowerDevice load;
        private string parentName;
        private ObservableCollection<String> dataPoints;

        private IStringComparerHelper comparerHelper;

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                if (name != value)
                {
                    name = value;
                    OnPropertyChanged(nameof(Name));
                }
            }
        }

        public PowerDevice Load
        {
            get
            {
                return load;
            }
            set
            {
                if (load != value)
                {
                    load = value;
                    OnPropertyChanged(nameof(Load));
                }
            }
        }

        public string ParentName
        {
            get
            {
                return parentName;
            }
            set
            {
                if (parentName != value)
                {
                    parentName = value;
                    OnPropertyChanged(nameof(ParentName));
                }
            }
        }

        public ObservableCollection<String> DataPoints
        {
            get
            {
                return dataPoints;
            }
            set
            {
                if (dataPoints != value)
                {
                    dataPoints = value;
                    OnPropertyChanged(nameof(DataPoints));
                }
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="load"></param>
        public LoadsProductViewModel(PowerDevice load) : base(load.Product)
        {
            // Taken from the dependency container. CompareTo relies on it.
            comparerHelper = DIHelper.GetRequiredService<IStringComparerHelper>() as IStringComparerHelper; //It will never be null.
            
            // Set on the field directly, so no change notification is raised during construction.
            name = load.Name;
            this.Load = load;

            // A Floor gives "parent/floor", and an Area with a grandparent gives
            // "grandparent/area", skipping its parent. A Zone gives just the zone name. Any other
            // case leaves ParentName, and so SmallLabel, null.
            if (load.Domain.DomainType == DomainType.Floor)
            {
                ParentName = load.Domain.Parent.Name + "/" + load.Domain.Name;
            }
            else if (load.Domain.DomainType == DomainType.Area && load.Domain.Parent.Parent != null)
            {
                ParentName = load.Domain.Parent.Parent.Name + "/" + load.Domain.Name;
            }
            else if (load.Domain.DomainType == DomainType.Zone)
            {
                ParentName = load.Domain.Name;
            }

            this.Model = name;
            this.Label = name;
            this.SmallLabel = parentName;

            // Must exist before GetDatapoints runs, because that method clears it first.
            this.DataPoints = new ObservableCollection<string>();

            GetDatapoints();

            InitializePowerDeviceIcon();
        }

        public void GetDatapoints()
        {
            // Clearing first lets the method be called again to refresh the list without
            // duplicates.
            this.DataPoints.Clear();
            var loadDatapoints = new List<string>();
            
            if (load != null)
            {
                // Datapoints are sorted by their Order value and reduced to the Abbrev of their
                // MainCC.
                loadDatapoints = load?.GetDatapoints()
                                      .OrderBy(d => d.Order)
                                      .Select(d => d.MainCC.Abbrev)
                                      .ToList();
            }

            foreach (var d in loadDatapoints)
            {
                this.DataPoints.Add(d);
            }
        }

        public int CompareTo(object obj)
        {
            if (obj is LoadsProductViewModel productObj)
            {
                return comparerHelper.CompareStringsWithDigit(Name, productObj.Name);
            }

            // Any object that is not a load entry, null included, makes this entry compare as
            // greater.
            return 1;
        }

        /// <summary>
        /// Sets the appropietary icon for this device, sets to a dynamically generated if possible
        /// </summary>
        void InitializePowerDeviceIcon()
        {
            Icon icon;
            // A dynamic icon is preferred. When it is not supported or comes back null, the icon
            // is taken from the preset, in the type of the product's first channel, whose Id
            // equals the load's PresetId. First throws if the product has no channel or no such
            // preset.
            if (DeviceDesigner.SupportsDynamicIcon(load))
            {
                icon = DeviceDesigner.GetDynamicIcon(load);
                if (icon == null)
                {
                    icon = this.Load.Product.Channels.First().Type.Presets.First(p => p.Id == this.Load.PresetId).Icon;
                }
            }
            else
            {
                icon = this.Load.Product.Channels.First().Type.Presets.First(p => p.Id == this.Load.PresetId).Icon;
            }
            this.IconMediumSource = productImageHelper.LoadIcon(icon.ImageMedium, true);
        }
    }
}
