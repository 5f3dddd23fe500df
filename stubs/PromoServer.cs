// Plain stand-in for the game's promo server: serves stubs/www here, reached through the HTTP proxy setting.
using System.Net;

public static class PromoServer
{
    public static async void Start()
    {
        var listener = new HttpListener();
        listener.Prefixes.Add("http://*:8299/");
        listener.Start();
        HttpClient.DefaultProxy = new WebProxy("127.0.0.1", 8299);
        while (true)
        {
            var context = await listener.GetContextAsync();
            var file = Path.Combine(AppContext.BaseDirectory, "stubs/www" + context.Request.Url.AbsolutePath);
            if (File.Exists(file)) context.Response.OutputStream.Write(File.ReadAllBytes(file));
            else context.Response.StatusCode = 404;
            context.Response.Close();
        }
    }
}
