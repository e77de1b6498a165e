// Stands in for the portal's web service: answers the app's API with the announcements in a JSON
// file, stubs/Portal/announcements.json unless --announcements names another, read on every request.
using System.Text.Json;
using System.Text.Json.Nodes;

var app = WebApplication.Create(args);
var file = app.Configuration["announcements"] ?? "stubs/Portal/announcements.json";
app.MapGet("/app/wp-json/mobile-app/v1/notifications/{n}", () =>
{
    var options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip };
    var announcements = JsonNode.Parse(File.ReadAllText(file), documentOptions: options).AsArray();
    return Results.Json(new { message = "ok", count = announcements.Count, data = announcements });
});
app.Run();
