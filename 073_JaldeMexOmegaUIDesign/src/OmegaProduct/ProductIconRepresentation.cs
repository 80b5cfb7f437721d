/*
 * Holds the bindable display state of one product icon: its image, size, opacity, shadow,
 * selection, owning product, and the grid cell and span it occupies. Every setter raises a change
 * notification only when the value actually differs, so bindings refresh without redundant events.
 * The size starts at the normal 21 by 21, and the public constants offer the small 16 by 16.
 * Nothing here limits Width and Height to those pairs.
 */
using System.Windows.Media;

using System.Windows;


namespace JaldeMex.Omega.UI.Design.OmegaProduct
{
    public class ProductIconRepresentation : JaldeMex.Omega.Common.Toolkit.NotifyPropertyChangedBase
    {

        public ProductIconRepresentation()
        {

        }
        /// <summary>
        /// Preset sizes. Width and Height take the normal pair until they are set to something
        /// else.
        /// </summary>
        public const double XSmallWidth = 16d;
        public const double XSmallHeight = 16d;

        public const double XNormalWidth = 21d;
        public const double XNormalHeight = 21d;

        /// <summary>
        /// Fully opaque until changed.
        /// </summary>
        private double imageOpacity = 1.0;
        public double ImageOpacity
        {
            get { return imageOpacity; }
            set
            {
                if (imageOpacity != value)
                {
                    imageOpacity = value;
                    base.OnPropertyChanged("ImageOpacity");
                }
            }
        }
        private double width = ProductIconRepresentation.XNormalWidth;
        public double Width
        {
            get { return width; }
            set
            {
                if (width != value)
                {
                    width = value;
                    base.OnPropertyChanged("Width");
                }
            }
        }
        private double height = ProductIconRepresentation.XNormalHeight;
        public double Height
        {
            get { return height; }
            set
            {
                if (height != value)
                {
                    height = value;
                    base.OnPropertyChanged("Height");
                }
            }
        }

        private int shadow;
        public int Shadow
        {
            get
            {
                return shadow;
            }
            set
            {
                if (shadow != value)
                {
                    shadow = value;
                    base.OnPropertyChanged("Shadow");
                }
            }
        }

        private ProductViewModel parentdevice;
        public ProductViewModel Parentdevice
        {
            get { return parentdevice; }
            set
            {
                if (parentdevice != value)
                {
                    parentdevice = value;
                    base.OnPropertyChanged("Parentdevice");
                }
            }
        }

        /// <summary>
        /// Null until an image is assigned.
        /// </summary>
        private System.Windows.Media.ImageSource iconSource;
        public System.Windows.Media.ImageSource IconSource
        {
            get { return iconSource; }
            set
            {
                if (iconSource != value)
                {
                    iconSource = value;
                    base.OnPropertyChanged("IconSource");
                }
            }
        }

        /// <summary>
        /// The cell position starts at the first row and column.
        /// </summary>
        private int row = 0;

        public int Row
        {
            get { return row; }
            set
            {
                if (row != value)
                {
                    row = value;
                    base.OnPropertyChanged("Row");
                }
            }
        }
        private int col = 0;

        public int Col
        {
            get { return col; }
            set
            {
                if (col != value)
                {
                    col = value;
                    base.OnPropertyChanged("Col");
                }
            }
        }

        /// <summary>
        /// The spans have no start value and stay 0 until they are assigned.
        /// </summary>
        private int rowSpan;

        public int RowSpan
        {
            get { return rowSpan; }
            set
            {
                if (rowSpan != value)
                {
                    rowSpan = value;
                    base.OnPropertyChanged("RowSpan");
                }
            }
        }

        private int colSpan;

        public int ColSpan
        {
            get { return colSpan; }
            set
            {
                if (colSpan != value)
                {
                    colSpan = value;
                    base.OnPropertyChanged("ColSpan");
                }
            }
        }

        private bool isSelected;
        public bool IsSelected
        {
            get { return this.isSelected; }
            set
            {
                if (isSelected != value)
                {
                    isSelected = value;
                    this.OnPropertyChanged("IsSelected");
                }
            }
        }
      }
}
