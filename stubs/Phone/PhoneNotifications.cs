// Stands in for the phone's notification service: a notification shown is kept in a numbered list
// and written on the standard output; a tap on one is passed on to the app.
using Seldatro.Contracts;
using Seldatro.Events;

public class PhoneNotifications : INotificationManager
{
    public readonly List<(string Title, string Message, string Url)> Shown = new List<(string, string, string)>();

    public event EventHandler NotificationReceived;

    public void Initialize()
    {
    }

    public void SendNotification(string title, string message, DateTime? notifyTime = null, string url = null)
    {
        lock (Shown)
        {
            Shown.Add((title, message, url));
            Console.WriteLine($"notification {Shown.Count}: {title} | {message} | {url}");
        }
    }

    public void ReceiveNotification(string title, string message, string url = null)
    {
        NotificationReceived?.Invoke(this, new NotificationEventArgs { Title = title, Message = message, URL = url });
    }
}
