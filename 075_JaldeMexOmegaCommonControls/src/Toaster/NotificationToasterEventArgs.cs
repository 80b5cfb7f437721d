/*
 * Carries a notification's criticity, optional title and message as event data. The properties are
 * set once in the constructor, and only derived classes can change them.
 */
using System;

namespace JaldeMex.Omega.Common.Controls.Toaster
{
    public class NotificationToasterEventArgs : EventArgs
    {
        public Criticity Criticity { get; protected set; }
        public string? Title { get; protected set; }
        public string? Message { get; protected set; }

        public NotificationToasterEventArgs(Criticity criticity, string? title, string? message)
        {
            Criticity = criticity;
            Title = title;
            Message = message;
        }
    }
}
