/*
 * These tests start the Phone and feed it lines through Handle, then check the console output
 * captured in a StringWriter. They cover the splash screen and its timing, how tel: and WhatsApp
 * links are handed to their apps, back navigation through the browser history until the app
 * closes, and opening a tapped notification's link.
 */
using System.Diagnostics;
using Seldatro;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xunit;

public class PhoneTests
{
    [Fact]
    public async Task StartShowsTheSplashForThreeSecondsThenThePortal()
    {
        var output = new StringWriter();
        // Output must be captured before the Phone is built, because its constructor already
        // writes the first page.
        Console.SetOut(output);
        var started = Stopwatch.StartNew();
        var phone = new Phone();
        Assert.IsType<LoadingScreen>(phone.App.MainPage);
        Assert.Equal(WindowSoftInputModeAdjust.Resize, phone.App.On<Android>().GetWindowSoftInputModeAdjust());
        await Helpers.Until(() => phone.App.MainPage is MainPage);
        // The lower bound checks that the splash stays up about three seconds, and the upper bound
        // matches the 15-second limit in Helpers.Until.
        Assert.InRange(started.Elapsed.TotalSeconds, 2.9, 15);
        Assert.Equal("page: LoadingScreen\nimage: Splash.png\npage: MainPage\nweb: https://portal.example/app/\n", output.ToString());
    }

    [Fact]
    public async Task PhoneAndWhatsAppLinksGoToTheirAppsAndTheOthersOpen()
    {
        var (phone, output) = await Helpers.StartPhone();
        phone.Handle("open tel:+4412345");
        phone.Handle("open https://api.whatsapp.com/send?phone=4412345&text=hi");
        phone.Handle("open https://portal.example/app/contact");
        // Only the last link produces a web line: the tel: and WhatsApp navigations are cancelled
        // and passed to the dialer and WhatsApp instead.
        Assert.EndsWith("web: https://portal.example/app/\ndial: +4412345\nwhatsapp: 4412345&text=hi\nweb: https://portal.example/app/contact\n", output.ToString());
    }

    [Fact]
    public async Task BackGoesThroughTheBrowserHistoryThenClosesTheApp()
    {
        var (phone, output) = await Helpers.StartPhone();
        phone.Handle("open https://portal.example/app/contact");
        // The first back returns true because the history holds two pages, so the browser goes
        // back; the second back finds no history, and the app closes.
        Assert.True(phone.Handle("back"));
        Assert.EndsWith("web: https://portal.example/app/contact\nweb: https://portal.example/app/\n", output.ToString());
        Assert.False(phone.Handle("back"));
        Assert.EndsWith("web: https://portal.example/app/\nclosed\n", output.ToString());
    }

    [Fact]
    public async Task TappedNotificationOpensItsLinkInTheBrowser()
    {
        var (phone, output) = await Helpers.StartPhone();
        Phone.Notifications.SendNotification("News", "Read it", url: "https://portal.example/app/news");
        // Tap numbers are 1-based, so Shown.Count picks the notification just sent.
        phone.Handle($"tap {Phone.Notifications.Shown.Count}");
        Assert.EndsWith("web: https://portal.example/app/news\n", output.ToString());
    }
}
