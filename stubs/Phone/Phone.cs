// Stands in for the phone: sets Xamarin.Forms going as a platform does, starts the app and shows
// its pages, plays the browser behind MainPage's WebView and passes on the user's taps.
using Microsoft.Extensions.DependencyInjection;
using Seldatro;
using Seldatro.Contracts;
using Xamarin.Forms;

public class Phone
{
    public static readonly PhoneNotifications Notifications = new PhoneNotifications();
    public readonly App App;
    readonly List<string> history = new List<string>();
    WebView webView;

    public Phone()
    {
        // Only Device.PlatformServices is set here, unlike a real platform, where Forms.Init sets
        // up renderers and further services as well.
        Device.PlatformServices = new PhonePlatformServices();
        DependencyService.Register<Xamarin.Forms.Internals.ISystemResourcesProvider, PhonePlatformServices>();
        DependencyService.RegisterSingleton<INotificationManager>(Notifications);
        new MyStartup().ConfigureServices(new ServiceCollection());
        App = new App();
        App.PropertyChanged += (sender, e) =>
        {
            if (e.PropertyName == nameof(Application.MainPage))
            {
                Show(App.MainPage);
            }
        };
        Show(App.MainPage);
        App.SendStart();
    }

    /// <summary>
    /// Takes one line of the user's: open URL, tap N or back. Returns false once the app closed.
    /// </summary>
    public bool Handle(string line)
    {
        var words = line.Split(' ', 2);
        var argument = words.Length > 1 ? words[1] : "";
        if (words[0] == "open" && webView != null)
        {
            var navigating = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, new UrlWebViewSource { Url = argument }, argument);
            ((IWebViewController)webView).SendNavigating(navigating);
            if (!navigating.Cancel)
            {
                Load(argument);
            }
        }
        else if (words[0] == "tap" && int.TryParse(argument, out var number) && number >= 1 && number <= Notifications.Shown.Count)
        {
            var (title, message, url) = Notifications.Shown[number - 1];
            Notifications.ReceiveNotification(title, message, url);
        }
        else if (line == "back")
        {
            if (!App.MainPage.SendBackButtonPressed())
            {
                Console.WriteLine("closed");
                return false;
            }
        }
        else
        {
            Console.WriteLine($"nothing to do for: {line}");
        }
        return true;
    }

    void Show(Page page)
    {
        Console.WriteLine($"page: {page.GetType().Name}");
        foreach (var element in Elements(page))
        {
            if (element is Image image && image.Source is FileImageSource source)
            {
                var found = File.Exists(Path.Combine(AppContext.BaseDirectory, source.File));
                Console.WriteLine($"{(found ? "image" : "image missing")}: {source.File}");
            }
            if (element is WebView view)
            {
                webView = view;
                view.PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName == nameof(WebView.Source))
                    {
                        Load(((UrlWebViewSource)view.Source).Url);
                    }
                };
                view.GoBackRequested += (sender, e) =>
                {
                    history.RemoveAt(history.Count - 1);
                    ShowCurrent();
                };
                Load(((UrlWebViewSource)view.Source).Url);
            }
        }
        page.SendAppearing();
    }

    static IEnumerable<Element> Elements(Element element)
    {
        return ((IElementController)element).LogicalChildren.SelectMany(Elements).Prepend(element);
    }

    /// <summary>
    /// Loading only adds the URL to the history and writes it out, and no page is fetched, unlike a
    /// real WebView; CanGoBack follows this list.
    /// </summary>
    void Load(string url)
    {
        history.Add(url);
        ShowCurrent();
    }

    void ShowCurrent()
    {
        ((IWebViewController)webView).CanGoBack = history.Count > 1;
        Console.WriteLine($"web: {history[^1]}");
    }
}
