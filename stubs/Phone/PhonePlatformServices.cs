// Stands in for the phone's platform: the services that Xamarin.Forms asks a platform for. What
// the app never reaches is not supported.
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

public class PhonePlatformServices : IPlatformServices, ISystemResourcesProvider
{
    public bool IsInvokeRequired => throw new NotSupportedException();

    public string RuntimePlatform => throw new NotSupportedException();

    /// <summary>
    /// The theme is fixed at Light here, whereas a real Xamarin.Forms platform reports the device's
    /// theme; most other members here throw instead of answering.
    /// </summary>
    public OSAppTheme RequestedTheme => OSAppTheme.Light;

    public IResourceDictionary GetSystemResources() => new ResourceDictionary();

    public void BeginInvokeOnMainThread(Action action) => throw new NotSupportedException();

    public Ticker CreateTicker() => throw new NotSupportedException();

    public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

    public string GetHash(string input) => throw new NotSupportedException();

    public string GetMD5Hash(string input) => throw new NotSupportedException();

    public Color GetNamedColor(string name) => throw new NotSupportedException();

    public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => throw new NotSupportedException();

    public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();

    public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

    public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

    public void OpenUriAction(Uri uri) => throw new NotSupportedException();

    public void QuitApplication() => throw new NotSupportedException();

    public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
}
