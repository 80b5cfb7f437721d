using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Globalization;

namespace PrintLibrary
{
    /// <summary>
    /// Helper class for measuring off screen static text
    /// Depends on PresentationCore
    /// </summary>
    public class PrintHelper
    {
        private readonly Dictionary<int, double> m_columns = new Dictionary<int, double>( 0 );

        public PrintHelper( string typeFaceName, double lineHeight )
        {
            TypeFaceName = typeFaceName;
            LineHeight = lineHeight;
        }

        /// <summary>
        /// Gets or sets the line height.
        /// </summary>
        /// <value>The height of the line.</value>
        public double LineHeight { get; set; }

        /// <summary>
        /// Gets or sets the name of the type face.
        /// </summary>
        /// <value>The name of the type face.</value>
        public string TypeFaceName { get; set; }

        /// <summary>
        /// Creates a FormattedText object from the supplied string
        /// </summary>
        /// <param name="text">Text for image</param>
        /// <returns></returns>
        public FormattedText MakeText(string text)
        {
            return new FormattedText( text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface( TypeFaceName ), 10, Brushes.Black )
            {
                LineHeight = LineHeight,
                Trimming = TextTrimming.None
            };
        }

        /// <summary>
        /// Gets the width of the text
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns></returns>
        public double GetTextWidth( string text )
        {
            return MakeText( text ).Width;
        }
        /// <summary>
        /// Gets the width of the text
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns></returns>
        public double GetTextWidth( string text, int lineHeight, FontWeight fontWeight )
        {
            var formatted = MakeText( text );
            formatted.LineHeight = lineHeight;
            formatted.SetFontWeight( fontWeight );
            return formatted.Width;
        }
        /// <summary>
        /// Returns max width of a string from a list of strings
        /// </summary>
        /// <param name="listOfStrings"></param>
        /// <returns></returns>
        public double GetMaxTextLengthFromList( IEnumerable<string> listOfStrings )
        {
            var result = 0.0;
            foreach( var item in listOfStrings )
            {
                var length = GetTextWidth( item );
                if( result < length )
                {
                    result = length;
                }
            }
            return result;
        }

        public double GetColumnWidth( int index )
        {
            if( m_columns.ContainsKey( index ) )
            {
                return m_columns[index];
            }
            return 0.0;
        }

        public void SetColumnWidth( int index, double width )
        {
            m_columns[index] = width;
        }
        public void ClearColumns()
        {
            m_columns.Clear();
        }
    }
}
