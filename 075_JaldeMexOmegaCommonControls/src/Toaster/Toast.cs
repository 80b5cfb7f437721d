/*
 * One notification entry that starts visible and is hidden after 10 seconds by a DispatcherTimer
 * that sets IsVisible to false. The change raises PropertyChanged for bound views, but the toast
 * stays in any collection that holds it.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Threading;
using JaldeMex.Omega.Common.Toolkit;

namespace JaldeMex.Omega.Common.Controls.Toaster
{
    public class Toast : NotifyPropertyChangedBase
    {
        private bool isVisible;

        public bool IsVisible
        {
            get => isVisible;
            set
            {
                // PropertyChanged is raised only when the value actually changes.
                if (isVisible != value)
                {
                    isVisible = value;
                    OnPropertyChanged();
                }
            }
        }

        public Criticity Criticity { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// A DispatcherTimer ticks on the dispatcher of the thread that created the toast, so
        /// IsVisible changes happen on that thread.
        /// </summary>
        private readonly DispatcherTimer timer = new DispatcherTimer();

        public Toast(Criticity criticity, string description, string title = null)
        {
            Criticity = criticity;
            Description = description;
            Title = title;

            timer.Interval = TimeSpan.FromSeconds(10);
            timer.Tick += timer_Tick;

            IsVisible = true;
            timer.Start();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            timer.Stop();
            IsVisible = false;
        }
        
    }
}
