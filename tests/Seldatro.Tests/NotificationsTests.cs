/*
 * These tests drive the app's announcement polling against the Portal web service in
 * tests/Seldatro.Tests/Portal.cs by changing the body it answers with and waiting for the effects.
 * They check that each new announcement id gives exactly one notification, that shown ids are
 * stored in App.Properties under SHOWN_KEY as a comma-separated list, that ids are compared whole,
 * that failed requests give null while polling goes on, and that Get sends its parameters as a
 * query string. Each test ends by setting Body back to an empty announcement list so that later
 * tests get no stray notifications.
 */
using Seldatro;
using Seldatro.Models;
using Xunit;

public class NotificationsTests
{
    [Fact]
    public async Task EachAnnouncementBecomesOneNotification()
    {
        var (phone, _) = await Helpers.StartPhone();
        // Phone.Notifications is static and keeps every notification from earlier tests, so counts
        // are taken relative to before.
        var shown = Phone.Notifications.Shown;
        var before = shown.Count;
        Portal.Body = Portal.Announcements(3, 7);
        await Helpers.Until(() => shown.Count == before + 2);
        // Ids 3 and 7 were already shown, so only 9 is new and the count rises by one, to before +
        // 3.
        Portal.Body = Portal.Announcements(3, 7, 9);
        await Helpers.Until(() => shown.Count == before + 3);
        Portal.Body = Portal.Announcements();
        Assert.Equal(new[] { 3, 7, 9 }.Select(id => ($"Title {id}", $"Text {id}", $"https://portal.example/app/{id}")), shown.Skip(before));
        Assert.Equal("3,7,9", phone.App.Properties[APINotificationsJob.SHOWN_KEY]);
    }

    [Fact]
    public async Task ShownIdsAreComparedWhole()
    {
        var (phone, _) = await Helpers.StartPhone();
        // With "12" stored, id 1 must not match as part of 12.
        phone.App.Properties[APINotificationsJob.SHOWN_KEY] = "12";
        var job = new APINotificationsJob(300);
        Assert.False(job.IsShown(new SystemNotification { Id = 1 }));
        Assert.True(job.IsShown(new SystemNotification { Id = 12 }));
    }

    [Fact]
    public async Task FailedRequestsGiveNullAndTheJobGoesOnPolling()
    {
        await Helpers.StartPhone();
        var shown = Phone.Notifications.Shown;
        var before = shown.Count;
        // "not json" gives an answer that cannot be parsed, and null makes Portal drop the
        // connection; each must give null, and a later request shows that the job is still
        // polling.
        foreach (var failure in new[] { "not json", null })
        {
            Portal.Body = failure;
            Assert.Null(await new APIService().Get<string>("notifications/0"));
            var requests = Portal.Requests.Count;
            await Helpers.Until(() => Portal.Requests.Count > requests);
        }
        Portal.Body = Portal.Announcements(5);
        await Helpers.Until(() => shown.Count == before + 1);
        Portal.Body = Portal.Announcements();
        Assert.Equal("Title 5", shown[before].Title);
    }

    [Fact]
    public async Task GetSendsItsParametersAsTheQueryString()
    {
        // Here data is a plain string, so Get<string> can read it.
        Portal.Body = "{\"message\": \"ok\", \"count\": 1, \"data\": \"hi\"}";
        var result = await new APIService().Get<string>("notifications/0", new Dictionary<string, string> { ["a"] = "1", ["b"] = "2" });
        Assert.Contains("/v1/notifications/0?a=1&b=2", Portal.Requests);
        Assert.Equal(("ok", 1, "hi"), (result.Message, result.Count, result.Data));
        Assert.Equal(("notifications/0?a=1&b=2", Portal.Body), (result.EndPoint, result.ResponseString));
        Portal.Body = Portal.Announcements();
    }
}
