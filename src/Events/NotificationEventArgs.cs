/*
 * Carries a received notification's title, message and URL to NotificationReceived handlers.
 */
using System;

namespace Seldatro.Events
{
    public class NotificationEventArgs
        : EventArgs
    {
        public string Title { get; set; }
        public string Message { get; set; }

        public string URL { get; set; }
    }

}
