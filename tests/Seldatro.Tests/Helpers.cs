using Seldatro;
using Xunit;

// The app and the phone are one per process, as on a phone: the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Helpers
{
    /// <summary>
    /// Starts the phone with its output captured, and waits out the splash screen.
    /// </summary>
    public static async Task<(Phone, StringWriter)> StartPhone()
    {
        var output = new StringWriter();
        Console.SetOut(output);
        var phone = new Phone();
        await Until(() => phone.App.MainPage is MainPage);
        return (phone, output);
    }

    public static async Task Until(Func<bool> condition)
    {
        for (var waited = 0; waited < 15000 && !condition(); waited += 100)
        {
            await Task.Delay(100);
        }
        Assert.True(condition());
    }
}
