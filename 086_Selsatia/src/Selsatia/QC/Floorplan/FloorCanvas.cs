/*
 * A Canvas subclass that can copy another canvas's size and attached Left/Top offset, and that
 * holds one optional Rectangle outline as a child. DrawOutLine and AssignOutLine create the
 * outline on first use, add it to Children only once and set its geometry. ShowDimension switches
 * the outline's visibility only while an outline exists.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace Selsatia.QC.Floorplan
{
    public class FloorCanvas : Canvas
    {

		public FloorCanvas()
        {
            SelectedComponentForMoving = null;
        }

        public fpComponent SelectedComponentForMoving { get; set; }

        #region Position Control
        private Point startMousePoint;
		private bool moving;

		/* Copy Constructor */
		public FloorCanvas(FloorCanvas master)
		{
			SelectedComponentForMoving = null;
			Resize(master);
		}

		~FloorCanvas()
		{
		}

		/// <summary>
		/// resize the canvas to the master 
		/// </summary>
		public void Resize(Canvas master)
		{
			Width = master.Width;
			Height = master.Height;
			// Copies the attached Left/Top values so this canvas sits at the same offset as the
			// master inside a parent Canvas.
			SetValue(Canvas.LeftProperty, master.GetValue(Canvas.LeftProperty));
			SetValue(Canvas.TopProperty, master.GetValue(Canvas.TopProperty));
		}
		#endregion

		#region Outline
		public Rectangle Outline { get; set; }

		public bool ShowDimension
		{
			get
			{
				// With no outline, this reads false and a write is ignored, so setting true before
				// any outline is drawn or assigned has no effect.
				if (null == Outline)
				{
					return false;
				}
				return Outline.Visibility == Visibility.Visible;
			}
			set
			{
				if (null != Outline)
				{
					if (!Children.Contains(Outline))
					{
						Children.Add(Outline);
					}
					Outline.Visibility = value ? Visibility.Visible : Visibility.Hidden;
				}
			}
		}

		public void DrawOutLine(Rect rect, Brush brush)
		{
			if (null == Outline)
			{
				Outline = new Rectangle();
				ShowDimension = false;
			}
			if (!Children.Contains(Outline))
			{
				Children.Add(Outline);
			}

			Outline.SetValue(Canvas.LeftProperty, rect.X);
			Outline.SetValue(Canvas.TopProperty, rect.Y);
			Outline.Width = rect.Width;
			Outline.Height = rect.Height;
			Outline.Stroke = brush;
			Outline.StrokeThickness = 2;

			Outline.Visibility = ShowDimension ? Visibility.Visible : Visibility.Hidden;
		}

		public void AssignOutLine(Rectangle rectangle)
		{
			if (null == Outline)
			{
				Outline = new Rectangle();
			}

			if (!Children.Contains(Outline))
			{
				Children.Add(Outline);
			}
			// Copies position, size and stroke but not Visibility, so an outline created here
			// keeps the default Visible state.
			Outline.SetValue(Canvas.LeftProperty, rectangle.GetValue(Canvas.LeftProperty));
			Outline.SetValue(Canvas.TopProperty, rectangle.GetValue(Canvas.TopProperty));
			Outline.Width = rectangle.Width;
			Outline.Height = rectangle.Height;
			Outline.Stroke = rectangle.Stroke;
			Outline.StrokeThickness = rectangle.StrokeThickness;
		}
		#endregion
		public Vector MouseVector
		{
			get; set;
		}
    }
}
