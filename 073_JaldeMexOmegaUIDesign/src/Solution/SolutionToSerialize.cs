/*
 * Defines the JSON record of a saved solution and the snapshot types it holds. SolutionToSerialize
 * copies the dialog's fields and base64 images from a SolutionInformationViewModel, with either a
 * fresh id or a given one. SProducts walks the selected layout items to record their bounding box,
 * the extra margin their drawn size adds on each side, and serializable copies of their bus and
 * power devices, while SPowerFunction and SParameter capture a function and its parameter values.
 */
using System;
using Newtonsoft.Json;
using JaldeMex.Omega.Services.AppSettings;
using Welsaria.Omega.Core.Model;
using System.Windows.Media.Imaging;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Omega.UI.Design.Domains;
using JaldeMex.Omega.UI.Design.OmegaProduct;

namespace JaldeMex.Omega.UI.Design.Solution
{
    public class SolutionToSerialize
    {
        private string id;

        public string Id
        {
            get { return id; }
            set
            {
                if (value != id)
                {
                    id = value;
                }
            }
        }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool IsHeating { get; set; }
        public bool IsBlinds { get; set; }
        public bool IsCooling { get; set; }
        public bool IsShutters { get; set; }
        public bool IsVentilation { get; set; }
        public bool IsLighting { get; set; }

        public SProducts ItemsToSave { get; set; }

        public bool IsZallanexSolution { get; set; }

        public string Date { get; set; }

        public string CountryCatalogLocalization { get; set; }

        /// <summary>
        /// Excluded from JSON; the thumbnail is persisted only through ImageForSerialization.
        /// </summary>
        [JsonIgnore]
        public BitmapImage Image { get; set; }

        public string ImageForSerialization { get; set; }

        public string IconForSerialization { get; set; }


        /// <summary>
        /// Gives an empty name and description and a new id of 32 hex digits without hyphens.
        /// </summary>
        public SolutionToSerialize()
        {
            Name = "";
            Description = "";
            this.id = Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// Creates a new record with its own id, stamping Date as day/month/year from the local
        /// clock along with the current catalog localization.
        /// </summary>
        public SolutionToSerialize(SolutionInformationViewModel solutionInfoVm)
        {
            Name = solutionInfoVm.Name;
            Description = solutionInfoVm.Description;
            IsHeating = solutionInfoVm.IsHeating;
            IsBlinds = solutionInfoVm.IsBlinds;
            IsCooling = solutionInfoVm.IsCooling;
            IsShutters = solutionInfoVm.IsShutters;
            IsVentilation = solutionInfoVm.IsVentilation;
            IsLighting = solutionInfoVm.IsLighting;

            this.id = Guid.NewGuid().ToString("N");
            Image = solutionInfoVm.ThumbnailPreview;
            ImageForSerialization = solutionInfoVm.StringThumbnailForSerialization;
            IconForSerialization = solutionInfoVm.StringIconForSerialization;
            Date = DateTime.Now.ToString("dd/MM/yyyy");
            CountryCatalogLocalization = CountryCatalog.Instance.CatalogLocalization.ToString();
        }

        /// <summary>
        /// Keeps the caller's id instead of generating one, so the record keeps the identity it
        /// already had.
        /// </summary>
        public SolutionToSerialize(SolutionInformationViewModel solutionInfoVm, string id)
        {
            Name = solutionInfoVm.Name;
            Description = solutionInfoVm.Description;
            IsHeating = solutionInfoVm.IsHeating;
            IsBlinds = solutionInfoVm.IsBlinds;
            IsCooling = solutionInfoVm.IsCooling;
            IsShutters = solutionInfoVm.IsShutters;
            IsVentilation = solutionInfoVm.IsVentilation;
            IsLighting = solutionInfoVm.IsLighting;
            Image = solutionInfoVm.ThumbnailPreview;
            ImageForSerialization = solutionInfoVm.StringThumbnailForSerialization;
            IconForSerialization = solutionInfoVm.StringIconForSerialization;
            this.id = id;
            CountryCatalogLocalization = CountryCatalog.Instance.CatalogLocalization.ToString();
        }

    }
    public class SParameter
    {
        public string Id { get; set; }

        public string Value { get; set; }

        /// <summary>
        /// Stores the parameter's definition id and value as strings; a null parameter leaves both
        /// null.
        /// </summary>
        [JsonConstructor]
        public SParameter(BusParameter param)
        { 
            if (param != null)
            {
                this.Id = param.Definition.Id;
                this.Value = param.Value;
            }
        }

    }

    public class SPowerFunction
    {
        public int Id { get; set; }

        public string Name { get; set; }


        public string PresetId { get; set; }
        public List<SParameter> Parameters { get; set; }
        public bool IsLinked { get; set; }

        /// <summary>
        /// The function must also implement IDatabaseObjectWithIntId, otherwise the cast throws
        /// InvalidCastException. Each parameter from GetParameters(true) becomes an SParameter; a
        /// null function leaves every property at its default, with Parameters null.
        /// </summary>
        [JsonConstructor]
        public SPowerFunction(IFunction function)
        { 
            if (function != null)
            {
                this.Id = ((IDatabaseObjectWithIntId)function).Id;
                this.Name = function.Name;
                this.Parameters = function.GetParameters(true).Select(c => new SParameter(c)).ToList();
                this.PresetId = function.PresetId;
                this.IsLinked = function.IsLinked;
            }
        }

    }

    public class SProducts
    {
        public double MinX { get; set; }
        public double MinY { get; set; }
        public double MaxX { get; set; }
        public double MaxY { get; set; }
        public double MarginLeft { get; set; }
        public double MarginRight { get; set; }
        public double MarginTop { get; set; }
        public double MarginBottom { get; set; }


        public List<SDevice> BusDevices { get; set; }
        public List<SDevice> PowerDevices { get; set; }

        /// <summary>
        /// Items are placed by their centre X and Y. Min and Max track the spread of those centres,
        /// while the margin accumulators track the outer edges at half the display size on either
        /// side; each margin is the gap between the two.
        /// </summary>
        [JsonConstructor]
        public SProducts(Domain domain, IEnumerable<SelectableItem> items)
        {
            // With a null domain nothing runs, so every bound stays 0 and both device lists stay
            // null.
            if (domain != null)
            {
                // Sentinels that any real coordinate replaces. With no eligible items they
                // survive, giving bounds of 100000 and -100000 and all four margins of 90000.
                this.MinX = 100000;
                this.MinY = 100000;

                this.MaxX = -100000;
                this.MaxY = -100000;

                double marginLeftX = 10000;
                double marginTopY = 10000;

                double marginRightX = -10000;
                double marginBottomY = -10000;

                BusDevices = new List<SDevice>();
                PowerDevices = new List<SDevice>();

                // Only ProductViewModel items add devices, and a product with a Load goes to
                // PowerDevices only, even if it also has a Device; other non-zone items still
                // widen the bounds.
                foreach (var offset in items)
                {
                    if (!(offset is ZoneViewModel)) // zones are not taken into account
                    {
                        this.MinX = Math.Min(this.MinX, offset.X);
                        this.MinY = Math.Min(this.MinY, offset.Y);

                        this.MaxX = Math.Max(this.MaxX, offset.X);
                        this.MaxY = Math.Max(this.MaxY, offset.Y);

                        marginLeftX = Math.Min(marginLeftX, offset.X - (offset.DisplayWidth / 2));
                        marginTopY = Math.Min(marginTopY, offset.Y - (offset.DisplayHeight / 2));

                        marginRightX = Math.Max(marginRightX, offset.X + (offset.DisplayWidth / 2));
                        marginBottomY = Math.Max(marginBottomY, offset.Y + (offset.DisplayHeight / 2));

                        var productModel = offset as ProductViewModel;
                        if (productModel != null)
                        {
                            if (productModel.Load != null)
                            {
                                this.PowerDevices.Add(new SDevice(productModel.Load));
                            }
                            else if (productModel.Device != null)
                            {
                                this.BusDevices.Add(new SDevice(productModel.Device));
                            }
                        }
                    }
                }

                // Example: an item at (0,0) sized 20x10 and one at (50,30) sized 40x20 give MinX
                // 0, MaxX 50, MinY 0, MaxY 30; the left edge is -10 and the right edge 70, so
                // MarginLeft is 10 and MarginRight 20; top -5 and bottom 40 give MarginTop 5 and
                // MarginBottom 10.
                this.MarginLeft = Math.Abs(marginLeftX - MinX);
                this.MarginRight = Math.Abs(marginRightX - MaxX);

                this.MarginTop = Math.Abs(marginTopY - MinY);
                this.MarginBottom = Math.Abs(marginBottomY - MaxY);
            }
        }
    }
}
