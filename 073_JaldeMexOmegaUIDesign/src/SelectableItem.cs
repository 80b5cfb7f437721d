/*
 * Base for selectable design items: it holds the selection state, edit permission, position and
 * display size as properties that notify only when a value really changes. Derived classes persist
 * coordinates through SaveCoordinates. The position setters call OnXYChanged before storing the
 * new value, so an override that reads X or Y there still sees the old position.
 */
using System;

namespace JaldeMex.Omega.UI.Design
{
    /// <summary>
    /// Represent a class that can be selected and give info about it selection state.
    /// </summary>
    public abstract class SelectableItem :  JaldeMex.Omega.Common.Toolkit.NotifyPropertyChangedBase
    {
        /// <summary>
        /// Each derived item decides how its coordinates are stored; the domain argument is
        /// optional and defaults to null.
        /// </summary>
        public abstract void SaveCoordinates(Welsaria.Omega.Core.Model.Domain domain = null);

        /// <summary>
        /// The selection state.
        /// </summary>
        private bool isSelected;

        /// <summary>
        /// Gets or sets the current selection state.
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if (isSelected != value)
                {
                    isSelected = value;
                    // The string must match the property name exactly, or bindings on IsSelected
                    // are not refreshed.
                    OnPropertyChanged("IsSelected");
                }
            }
        }

        /// <summary>
        /// The drag and drop state.
        /// </summary>
        private bool canEdit;

        /// <summary>
        /// Gets or sets the current can be drag and drop state of the domain.
        /// </summary>
        public bool CanEdit
        {
            get { return canEdit; }
            set
            {
                if (canEdit != value)
                {
                    canEdit = value;
                    OnPropertyChanged("CanEdit");
                }
            }
        }

        private double y;
        private double x;
        private double displayWidth;
        private double displayHeight;
        public double X
        {
            get { return x; }
            set
            {
                // Comparing bit patterns rather than values means that setting NaN again raises no
                // notification, while a switch between 0.0 and -0.0 does notify.
                if (BitConverter.DoubleToInt64Bits(x) != BitConverter.DoubleToInt64Bits(value))
                {
                    // Runs before the field is assigned, so overrides still read the previous X.
                    this.OnXYChanged();
                    x = value;
                    OnPropertyChanged("X");

                }
            }
        }
        public double Y
        {
            get { return y; }
            set
            {
                if (BitConverter.DoubleToInt64Bits(y) != BitConverter.DoubleToInt64Bits(value))
                {
                    this.OnXYChanged();
                    y = value;
                    OnPropertyChanged("Y");
                }
            }
        }

        public double DisplayWidth
        {
            get { return this.displayWidth; }
            set
            {
                // A plain != comparison, unlike X and Y, so a NaN width compares unequal to itself
                // and notifies on every set.
                if (this.displayWidth != value)
                {
                    this.displayWidth = value;
                    this.OnPropertyChanged("DisplayWidth");
                }
            }
        }

        public double DisplayHeight
        {
            get { return this.displayHeight; }
            set
            {
                // Reads through the DisplayHeight property rather than the field; both return the
                // same stored value.
                if (this.DisplayHeight != value)
                {
                    this.displayHeight = value;
                    this.OnPropertyChanged("DisplayHeight");
                }
            }
        }

        /// <summary>
        /// Called from the X and Y setters only when the value changes; the base version does
        /// nothing.
        /// </summary>
        protected virtual void OnXYChanged()
        {
            // Intentionally left blank to let overrides do something on X/Y changed, without having to subscribe to a change notification event
        }
    }
}
