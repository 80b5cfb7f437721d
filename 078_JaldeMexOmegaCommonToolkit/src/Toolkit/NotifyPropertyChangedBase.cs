/*
 * Base class of the view models and configuration objects: raises PropertyChanged with
 * PropertyChangedExEventArgs, which carry the raising object's own type, so a listener can look the
 * property up on that type (for example to skip properties marked JsonIgnore).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace JaldeMex.Omega.Common.Toolkit
{
    public abstract class NotifyPropertyChangedBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the named property (the caller's name when left out).
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedExEventArgs(propertyName, GetType()));
        }

        /// <summary>
        /// Raises PropertyChanged for the property named by the expression, e.g. () => Name.
        /// </summary>
        protected void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            if (!(property.Body is MemberExpression member))
            {
                throw new ArgumentException("The expression must name a property.", nameof(property));
            }
            OnPropertyChanged(member.Member.Name);
        }

        /// <summary>
        /// The same as RaiseAndSetIfChanged, under the name other view models use.
        /// </summary>
        protected bool SetIfChanged<T>(ref T field, T value, [CallerMemberName] string propertyName = null) =>
            RaiseAndSetIfChanged(ref field, value, propertyName);

        /// <summary>
        /// Stores the value and raises PropertyChanged when it differs from the field; returns
        /// whether it changed.
        /// </summary>
        protected bool RaiseAndSetIfChanged<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}
