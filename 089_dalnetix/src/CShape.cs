using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using dalnetix.Data;

namespace dalnetix {
  /// <summary>UI helper class. Create an ellipse or rectangel (or more ...) for highlighting purpose. This is a very simple shape.</summary>
  public class CShape {
    private int myShapeThickness = 1;
    private bool myFillShape = true;
    private System.Windows.Media.Brush myShapeColor = Brushes.Yellow;
    private Canvas myParent = null;
    private Shape myShape = null;
    private Border myBorder = null;
    private SHAPE_TYPE myType = SHAPE_TYPE.ELLIPSE;
    private double myShapeMargin = 4;
    private System.Windows.Media.Color myColor;


    public bool FillShape {
      get { return myFillShape; }
      set { myFillShape = value; }
    }
    /// <summary> Size of the border added to the size of the parent object.</summary>
    public double ShapeMargin {
      get {
        return myShapeMargin;
      }
      set {
        SetShapeMargin(value);
      }
    }


    /// <summary> Helper function for setting the property of the same name.</summary>
    private void SetShapeMargin(double value) {
      if (value < 0) {
        value = 0;
      }
      myShapeMargin = value;

      // Sanity check. Limit margins to height/2
      double max_shape_margin = 10;
      if (myParent != null) {
        if (myShapeThickness < 1) {
          myShapeThickness = 1;
        }
        max_shape_margin = myParent.Height / 2 - myShapeThickness;
      }

      if (myShapeMargin > max_shape_margin) {
        myShapeMargin = max_shape_margin;
      }

      // Work it over ...
      if (myShapeMargin < 0) {
        myShapeMargin = 0;
      }

      if (myShape != null) {
        myShape.Width = myParent.Width - 2 * myShapeMargin;
        myShape.Height = myParent.Height - 2 * myShapeMargin;
        myShape.Margin = new Thickness(myShapeMargin, myShapeMargin, myShapeMargin, myShapeMargin);
      }
    }

    /// <summary>Witdh of the border line.</summary>
    public int ShapeThickness {
      get {
        return myShapeThickness;
      }
      set {
        SetShapeThickness(value);
      }
    }

    /// <summary> Helper function for setting the property of the same name.</summary>
    private void SetShapeThickness(int value) {
      if (value <= 1) {
        value = 1;
      }
      myShapeThickness = value;
      double shape_thickness_max = 10;
      if (myParent != null) {
        shape_thickness_max = 2 * (myShapeMargin + myParent.Height);
      }
      if (value > shape_thickness_max) {
        myShapeThickness = (int)shape_thickness_max;
      }

      if (myShape != null) {
        myShape.StrokeThickness = myShapeThickness;
      }
    }


    /// <summary> Color for fill and border. </summary>
    public System.Windows.Media.Brush ShapeColor {
      get {
        return myShapeColor;
      }
      set {
        SetShapeColor(value);
      }
    }
    /// <summary> Helper function for setting the property of the same name.</summary>
    private void SetShapeColor(Brush _brush) {
      myShapeColor = _brush;
      {
        if (myShape != null) {
          myShape.Stroke = _brush;
          if (myFillShape) {
            myShape.Fill = _brush;
          }
        }
      }
    }

    public System.Windows.Media.Color Color {
      get { return myColor; }
      set { SetColor(value); }
    }


    /// <summary> Helper function for setting the property of the same name.</summary>
    private void SetColor(System.Windows.Media.Color value) {
      myColor = value;
      myColor.A = 255;
      myShapeColor = new SolidColorBrush(value);

      {
        if (myShape != null) {
          myShape.Stroke = myShapeColor;
          if (myFillShape) {
            myShape.Fill = myShapeColor;
          }
        }
      }
    }



    /// <summary> type of shape: RECTANGLE or ELLIPSE </summary>
    public SHAPE_TYPE ShapeType {
      get {
        return myType;
      }
      set {
        SetShapeType(value);
      }
    }
    /// <summary> Helper function for setting the property of the same name.</summary>
    private void SetShapeType(SHAPE_TYPE value) {
      if (value != myType) {
        myType = value;
        if (myShape != null) {
          clear();
          draw(myParent, myType);
        }
      }
    }

    public void draw(Canvas _parent, SHAPE_TYPE _type) {
      try {
        myParent = _parent;

        if (myShape == null) {
          // --- Create shape object with class information.
          switch (_type) {
            case SHAPE_TYPE.RECTANGLE: {
                myShape = new Rectangle();
                break;
              }
            case SHAPE_TYPE.BORDER: {
                myBorder = new Border();
                // --- the border's outline is drawn by a rectangle ---
                myShape = new Rectangle();
                break;
              }
            default: {
                myShape = new Ellipse();
                break;
              }
          }

          myType = _type;
          // --- let there be a margin around. Safe size at the moment.---
          myShape.Width = _parent.Width - 2 * myShapeMargin;
          myShape.Height = _parent.Height - 2 * myShapeMargin;
          myShape.SetValue(Canvas.LeftProperty, 0d);
          myShape.SetValue(Canvas.TopProperty, 0d);

          if (myType == SHAPE_TYPE.CIRCLE) {
            // --- Align boundong box to get a circle, not an ellipse ---
            double _xy_diff = _parent.Width - _parent.Height;
            if (_xy_diff != 0) {
              if (_xy_diff > 0) {
                myShape.Width -= _xy_diff;
                myShape.SetValue(Canvas.LeftProperty, _xy_diff / 2);
              } else {
                myShape.Height += _xy_diff;
                myShape.SetValue(Canvas.TopProperty, -_xy_diff / 2);
              }
            }
          }

          // --- set properties of shape ---
          myShape.StrokeThickness = myShapeThickness;
          myShape.Margin = new Thickness(myShapeMargin, myShapeMargin, myShapeMargin, myShapeMargin);
          myShape.Stroke = myShapeColor;
          if (myFillShape) {
            myShape.Fill = myShapeColor;
          }

          // --- ready to go ...
          if (_parent.Children.IndexOf(myShape) < 0) {
            _parent.Children.Add(myShape);
          }
        }
      } catch (Exception _ex) {
        CLog.logError("Quad-FW", "CShape.draw", _ex);
      }
    }

    public void clear() {
      if (myShape != null && myParent != null) {
        myParent.Children.Remove(myShape);
        myShape = null; // Alles platt machen
      }
    }

    /// <summary> color switch </summary>
    public void SetColor(byte a, byte r, byte g, byte b) {
      myShapeColor = new SolidColorBrush(System.Windows.Media.Color.FromArgb(a, r, g, b));
      if (myShape != null) {
        myShape.Stroke = myShapeColor;
        if (myFillShape) {
          myShape.Fill = myShape.Stroke;
        }
      }
    }

    public void SetColor(RGBValue value) {
      if(myShape!=null) {
        this.myColor.R = (byte)value.ColorRed;
        this.myColor.G = (byte)value.ColorGreen;
        this.myColor.B= (byte)value.ColorBlue;
        myShapeColor = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, myColor.R, myColor.G, myColor.B));
        myShape.Stroke = myShapeColor;
        if (myFillShape) {
          myShape.Fill = myShape.Stroke;
        }

      }
    }

    public void SetColor_R(byte _r) {
      myColor.R = _r;
      SetColor(myColor);
    }
    public void SetColor_G(byte _g) {
      myColor.G = _g;
      SetColor(myColor);
    }
    public void SetColor_B(byte _b) {
      myColor.B = _b;
      SetColor(myColor);
    }
    public void SetColor_A(byte _a) {
      myColor.A = _a;
      SetColor(myColor);
    }
  }

}
