using System.Windows;

namespace PrintLibrary
{
    public class PrintPoint
    {
        private Point _point;

        public PrintPoint()
        {
            _point = new Point( 0, 0 );
        }
        public Point Point
        {
            get
            {
                return _point;
            }
        }
        public double ColumnWidth
        {
            get;
            set;
        }
        public double LineHeight
        {
            get;
            set;
        }
        public double HeaderHeight
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the max height on page.
        /// </summary>
        /// <value>The max height on page.</value>
        public double MaxHeightOnPage
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a value indicating whether [is space left on page].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [is space left on page]; otherwise, <c>false</c>.
        /// </value>
        public bool IsSpaceLeftOnPage
        {
            get
            {
                return (_point.Y < MaxHeightOnPage - LineHeight);
            }
        }

        /// <summary>
        /// Determines whether the specified height is available.
        /// </summary>
        /// <param name="height">The height.</param>
        /// <returns>
        /// 	<c>true</c> if the specified height is available; otherwise, <c>false</c>.
        /// </returns>
        public bool IsEnoughHeightAvailable( double height )
        {
            return height <= ( MaxHeightOnPage - _point.Y );
        }
        /// <summary>
        /// Moves to the next coloumn
        /// </summary>
        public void NextColumn( double columnSize )
        {
            _point.X += columnSize;
        }
        public void NextColumn( int columnSize )
        {
            _point.X += columnSize;
        }

        public void NextColumn()
        {
            NextColumn( ColumnWidth );
        }

        public void MoveAfterHeader()
        {
            _point.Y += ( HeaderHeight - LineHeight );
        }
        public void MovePositionY( double yPos )
        {
            _point.Y = yPos;
        }
        public void MovePositionX( double xPos )
        {
            _point.X = xPos;
        }

        /// <summary>
        /// Moves to the start of the next line
        /// </summary>
        public void NewLine( int lineHeight )
        {
            ResetX();
            _point.Y += lineHeight;
        }
        /// <summary>
        /// Moves to the start of the next line
        /// </summary>
        public void NewLine( double lineHeight )
        {
            ResetX();
            _point.Y += lineHeight;
        }
        public void NewLine()
        {
            NewLine( LineHeight );
        }
        /// <summary>
        /// Resets the X position
        /// </summary>
        private void ResetX()
        {
            _point.X = 0;
        }
    }
}
