/*
 * Base for the weather station's tab view models. It holds the device given at construction and
 * the "-" shown for unset values.
 */
using lanleLor.Base.ViewModels;

namespace lanleLor.Calbevio.ViewModels
{
    using System;

    using global::lanleLor.Calbevio.Model;

    public abstract class CalbevioViewModelBase : TabItemViewModelBase, IDisposable
    {
        public ICalbevioDevice Device { get; }

        protected CalbevioViewModelBase(ICalbevioDevice device)
        {
            this.Device = device;
        }

        protected const string UnsetValue = "-";
    }
}
