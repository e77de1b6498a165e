/*
 * Hosts the web app in one WebView and routes all navigation through it. Startup loads MainAppURL,
 * and a received notification points the view at its URL. Tel: and WhatsApp links are handed to
 * native apps and cancelled in the view. The back button walks the WebView's history before
 * falling back to the default behaviour.
 */
using Seldatro.Contracts;
using Seldatro.Events;
using Matcha.BackgroundService;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Seldatro
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        INotificationManager notificationManager;
        int NotificationId = 0;
        protected static string MainAppURL = "https://portal.example/app/"; 
        public MainPage()
        {
            InitializeComponent();
            notificationManager = DependencyService.Get<INotificationManager>();
            notificationManager.NotificationReceived += NotificationManager_NotificationReceived;
            LoadBrowser();
        }

        void NotificationManager_NotificationReceived(object sender, EventArgs e)
        {
            // Assumes the platform manager raises the event with NotificationEventArgs; any other
            // EventArgs throws InvalidCastException here.
            var evtData = (NotificationEventArgs)e;
            ShowNotification(evtData.Title, evtData.Message, evtData.URL);
        }

        void ShowNotification(string title, string message, string url)
        { 
            // Only the URL is used; the title and message are not shown.
            WebViewElement.Source = url;
        }


        void LoadBrowser()
        {
            WebViewElement.Source = MainAppURL;
            WebViewElement.Navigating += WebViewElement_Navigating;
        }

        private void WebViewElement_Navigating(object sender, WebNavigatingEventArgs e)
        {
            //when the user tabs on phone/whatsapp open the relevant app
            if (e.Url.StartsWith("tel:"))
            {
                // Strips the scheme, so "tel:123" dials "123". Cancel stops the WebView from
                // loading the link itself.
                PhoneDialer.Open(e.Url.Replace("tel:", ""));
                e.Cancel = true;
            }
            if (e.Url.StartsWith("https://api.whatsapp.com/send?phone="))
            {
                // Everything after "phone=" is passed on, including any further query text.
                Xamarin.Forms.OpenWhatsApp.Chat.Open(e.Url.Replace("https://api.whatsapp.com/send?phone=", ""));
                e.Cancel = true;
            }
        }

        protected override bool OnBackButtonPressed()
        {
            //the trick in this app is that it never goes into navigation mode since no pages are pushed or popped
            //all navigation modes are done using simple backwards/forwards browsing
            if (WebViewElement.CanGoBack)
            {
                WebViewElement.GoBack();
                return true;
            }
            // With no history left, the platform handles the back press.
            return base.OnBackButtonPressed();
        }
    }
}
