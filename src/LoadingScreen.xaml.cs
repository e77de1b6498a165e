/*
 * Shows a splash page for three seconds, then replaces the application's main page with a new
 * MainPage.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Matcha.BackgroundService;

namespace Seldatro
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadingScreen : Xamarin.Forms.ContentPage
    {
        public LoadingScreen()
        {
            InitializeComponent();
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // WhenAny over this single task finishes when DelaySplash finishes, so this is simply
            // a 3000 ms wait. The returned bool is never read.
            await Task.WhenAny(DelaySplash());
            // The new page becomes the application's root page.
            Xamarin.Forms.Application.Current.MainPage = new MainPage();
        }
        async Task<bool> DelaySplash()
        {
            await Task.Delay(3000);
            return true;
        }
    }
}
