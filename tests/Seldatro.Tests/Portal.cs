/*
 * Portal starts as a module initializer, before any test runs, and serves the current Body to
 * every request on a free loopback port, recording each path and query in Requests.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;

/// <summary>
/// Plays the portal's web service on 127.0.0.1 for the whole test run, the app pointed at it by
/// SELDATRO_API_ROOT. Body is what it answers; null drops the connection instead.
/// </summary>
static class Portal
{
    public static string Body = Announcements();
    public static readonly ConcurrentQueue<string> Requests = new ConcurrentQueue<string>();

    [ModuleInitializer]
    internal static void Start()
    {
        // Binding to port 0 lets the operating system pick a free port; the listener is stopped so
        // that HttpListener can take that port.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        var root = $"http://127.0.0.1:{((IPEndPoint)free.LocalEndpoint).Port}/";
        free.Stop();
        var listener = new HttpListener();
        listener.Prefixes.Add(root);
        listener.Start();
        Environment.SetEnvironmentVariable("SELDATRO_API_ROOT", root + "v1/");
        Task.Run(async () =>
        {
            while (true)
            {
                var context = await listener.GetContextAsync();
                Requests.Enqueue(context.Request.Url.PathAndQuery);
                // Body is read on every request, so a test changes the answer simply by assigning
                // it.
                if (Body == null)
                {
                    context.Response.Abort();
                    continue;
                }
                await context.Response.OutputStream.WriteAsync(Encoding.UTF8.GetBytes(Body));
                context.Response.Close();
            }
        });
    }

    public static string Announcements(params int[] ids)
    {
        var data = ids.Select(id => new { id, title = $"Title {id}", description = $"Text {id}", url = $"https://portal.example/app/{id}" });
        return JsonSerializer.Serialize(new { message = "ok", count = ids.Length, data });
    }
}
