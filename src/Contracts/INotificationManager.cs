/*
 * Platform notification contract obtained through DependencyService: the polling job calls
 * SendNotification, and MainPage handles NotificationReceived.
 */
using System;

namespace Seldatro.Contracts
{
    public interface INotificationManager
    {
        event EventHandler NotificationReceived;
        void Initialize();
        void SendNotification(string title, string message, DateTime? notifyTime = null, string url = null);
        void ReceiveNotification(string title, string message, string url = null);
    }
}
