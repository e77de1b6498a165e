/*
 * Polls the API every five seconds and raises a local notification for each item not delivered
 * before. StartJob loops forever: it fetches the list, skips any item IsShown reports as seen, and
 * records the rest with SetNotificationShown before handing them to the platform
 * INotificationManager. Delivered ids are kept as one comma-separated string under SHOWN_KEY in
 * Application.Current.Properties. IsShown and SetNotificationShown both read that string, and only
 * SetNotificationShown writes it.
 */
using Seldatro.Contracts;
using Seldatro.Models;
using Matcha.BackgroundService;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Seldatro
{
    public class APINotificationsJob : IPeriodicTask
    {
        public TimeSpan Interval { get; set; }
        public APINotificationsJob(int seconds)
        {
            Interval = TimeSpan.FromSeconds(seconds);
        }

        public const string SHOWN_KEY = "SHOWN_NOTIFICATIONS";

        public async Task<bool> StartJob()
        {
            var notificationManager = DependencyService.Get<INotificationManager>();
            var sdk = new APIService();
            while (true)
            {
                // Get returns null when the request or parsing throws, so a failed poll is skipped
                // and retried after the delay.
                var result = await sdk.Get<List<SystemNotification>>($"notifications/0");
                // Count is the server's own field in the envelope, not the length of Data.
                if (result != null && result.Count > 0)
                {
                    #region Sending notifications
                    foreach (var notification in result.Data)
                    {
                        if (IsShown(notification))
                        {
                            continue;
                        }
                        // The id is recorded before sending.
                        SetNotificationShown(notification);
                        notificationManager.SendNotification(notification.Title, notification.Description, url: notification.Url);
                    }
                    #endregion
                }
                // The loop has no exit, so the task from StartJob never completes.
                await Task.Delay(5000).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Adds the id and trims stray commas. For example, an empty list becomes ",7" and then
        /// "7", and "7" becomes "7,12".
        /// </summary>
        public void SetNotificationShown(SystemNotification notification)
        {
            var current_shown = "";
            if (Application.Current.Properties.ContainsKey(SHOWN_KEY))
            {
                current_shown = Application.Current.Properties[SHOWN_KEY].ToString();
                Application.Current.Properties.Remove(SHOWN_KEY);
            }
            current_shown += $",{notification.Id}";
            current_shown = current_shown.Trim(',');
            Application.Current.Properties[SHOWN_KEY] = current_shown;
        }


        /// <summary>
        /// Matches whole ids only. "7,12" splits into "7" and "12", so id 1 is not reported as
        /// shown.
        /// </summary>
        public bool IsShown(SystemNotification notification)
        {
            var current_shown = "";
            if (Application.Current.Properties.ContainsKey(SHOWN_KEY))
            {
                current_shown = Application.Current.Properties[SHOWN_KEY].ToString();
            }
            var ids = current_shown.Split(',').ToList();
            return ids.Contains(notification.Id.ToString());
        }
    }
}
