/*
 * Sets up the application: builds its XAML-defined parts, makes the Android window resize for the
 * soft keyboard, and shows the loading page first. On start it registers a notifications job and
 * then starts the background service.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Matcha.BackgroundService;
namespace Seldatro
{
    public partial class App : Xamarin.Forms.Application
    {

        public App()
        {
            InitializeComponent();

            // With Resize, the page shrinks to fit above the on-screen keyboard rather than being
            // covered by it.
            Xamarin.Forms.Application.Current.On<Xamarin.Forms.PlatformConfiguration.Android>().UseWindowSoftInputModeAdjust(WindowSoftInputModeAdjust.Resize);

            MainPage = new LoadingScreen();
        }

        protected override void OnStart()
        {

            // The job is created with the argument 300. It is registered before
            // StartBackgroundService runs.
            BackgroundAggregatorService.Add(() => new APINotificationsJob(300));

            BackgroundAggregatorService.StartBackgroundService();
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
