/*
 * Provides a Grid whose row and column definitions are generated from two integer dependency
 * properties, so the layout size can be bound rather than declared. Each change clears the
 * existing definitions and adds the new count. Columns get Auto width, and rows keep the default
 * RowDefinition height. Both properties default to 0, so the callbacks do not run and no
 * definitions are made until a value other than 0 is set.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Omega.UI.Design.OmegaProduct
{
    public class GridChannel : Grid
    {
        public static readonly DependencyProperty NumberOfRowsProperty = DependencyProperty.Register("NumberOfRows", typeof(int), typeof(GridChannel), new PropertyMetadata(0, NumberOfRowsPropertyChanged));
        public static readonly DependencyProperty NumberOfColumnsProperty = DependencyProperty.Register("NumberOfColumns", typeof(int), typeof(GridChannel), new PropertyMetadata(0, NumberOfColumnsPropertyChanged));

        /// <summary>
        /// Parses the text "Auto" into a GridLength for each new column.
        /// </summary>
        private readonly System.Windows.GridLengthConverter glc = System.ComponentModel.TypeDescriptor.GetConverter(typeof(GridLength)) as System.Windows.GridLengthConverter;

        public int NumberOfRows
        {
            get { return (int)GetValue(NumberOfRowsProperty); }
            set { SetValue(NumberOfRowsProperty, value); }
        }

        public int NumberOfColumns
        {
            get { return (int)GetValue(NumberOfColumnsProperty); }
            set { SetValue(NumberOfColumnsProperty, value); }
        }

        private static void NumberOfColumnsPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            GridChannel gridPnl = sender as GridChannel;
            if (gridPnl == null)
                return;
            var newValue = (int)e.NewValue;
            // Clearing first also removes any definitions declared in markup, and a zero or
            // negative count leaves none. For example, 3 yields three Auto columns.
            gridPnl.ColumnDefinitions.Clear();
            for (int colNumber = 0; colNumber < newValue; colNumber++)
            {
                ColumnDefinition colDef = new ColumnDefinition()
                {
                    Width = (System.Windows.GridLength)gridPnl.glc.ConvertFromString("Auto")
                };
                gridPnl.ColumnDefinitions.Add(colDef);
            }
        }

        private static void NumberOfRowsPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // This casts to Grid rather than GridChannel, since only the base row collection is
            // touched.
            Grid gridPnl = sender as Grid;
            if (gridPnl == null)
                return;
            var newValue = (int)e.NewValue;
            gridPnl.RowDefinitions.Clear();
            for (int RowNumber = 0; RowNumber < newValue; RowNumber++)
            {
                RowDefinition RowDef = new RowDefinition();
                gridPnl.RowDefinitions.Add(RowDef);
            }
        }
    }
}
