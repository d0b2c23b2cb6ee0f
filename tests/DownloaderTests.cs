/*
 * Tests start a throwaway HTTP server on loopback. They then run the downloader in two ways: as a
 * separate dotnet process, checking its exit code, printed output and saved file, and in-process
 * through Downloader.DownloadToString. Each test calls Serve for its own server on a fresh port,
 * so tests share no server state.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using InstagramSaver.Downloader;
using Xunit;

public class DownloaderTests
{
    const string Body = "photo \x01\x7f bytes";

    // Serves Body at /photo.jpg and 404 elsewhere on a free loopback port; returns the base URL.
    static string Serve()
    {
        // Port 0 lets the OS pick a free port, and the TcpListener is stopped so HttpListener can
        // bind that same port.
        var port = new TcpListener(IPAddress.Loopback, 0);
        port.Start();
        var url = $"http://127.0.0.1:{((IPEndPoint)port.LocalEndpoint).Port}/";
        port.Stop();
        var server = new HttpListener();
        server.Prefixes.Add(url);
        server.Start();
        // This loop runs for the life of the test process.
        Task.Run(async () =>
        {
            while (true)
            {
                var context = await server.GetContextAsync();
                if (context.Request.Url!.AbsolutePath == "/photo.jpg")
                    context.Response.OutputStream.Write(System.Text.Encoding.ASCII.GetBytes(Body));
                else
                    context.Response.StatusCode = 404;
                context.Response.Close();
            }
        });
        return url;
    }

    // Main calls Environment.Exit, so the program runs as its own process.
    static (int, string) Run(string url, string path)
    {
        var process = Process.Start(new ProcessStartInfo("dotnet", ["PhotoDownloader.dll", url, path])
            { RedirectStandardOutput = true, WorkingDirectory = AppContext.BaseDirectory })!;
        // Output is read before WaitForExit so a full stdout pipe cannot block the child.
        var output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return (process.ExitCode, output);
    }

    [Fact]
    public void SavesServedPhoto()
    {
        // The temp file already exists and is empty, so the content check proves the program wrote
        // into it.
        var path = Path.GetTempFileName();
        Assert.Equal(0, Run(Serve() + "photo.jpg", path).Item1);
        Assert.Equal(Body, File.ReadAllText(path));
    }

    [Fact]
    public void FailedDownloadPrintsMessageAndExits1()
    {
        var (code, output) = Run(Serve() + "missing.jpg", Path.GetTempFileName());
        Assert.Equal(1, code);
        Assert.Contains("(404) Not Found", output);
    }

    [Fact]
    public void DownloadsPageAsString()
    {
        Assert.Equal(Body, Downloader.DownloadToString(Serve() + "photo.jpg"));
    }
}
