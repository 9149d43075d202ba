// Stand-in for the game's API server: listens on this machine, answers POST /auth/local with an
// unsigned jwt made from the identifier sent, and 404 for any other path.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

public class ApiServer
{
    readonly HttpListener listener = new HttpListener();

    public ApiServer(string url)
    {
        listener.Prefixes.Add(url.TrimEnd('/') + "/");
        listener.Start();
        Task.Run(Serve);
    }

    async Task Serve()
    {
        while (listener.IsListening)
        {
            var context = await listener.GetContextAsync();
            var response = context.Response;
            if (context.Request.HttpMethod == "POST" && context.Request.Url.AbsolutePath == "/auth/local")
            {
                var body = JObject.Parse(new StreamReader(context.Request.InputStream).ReadToEnd());
                var jwt = Encode(new JObject { ["alg"] = "none", ["typ"] = "JWT" }) + "." + Encode(new JObject { ["sub"] = body.Value<string>("identifier") }) + ".";
                var bytes = Encoding.UTF8.GetBytes(new JObject { ["jwt"] = jwt }.ToString());
                response.ContentType = "application/json";
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            else
            {
                response.StatusCode = 404;
            }
            response.Close();
        }
    }

    static string Encode(JObject part)
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(part.ToString(Newtonsoft.Json.Formatting.None))).TrimEnd('=').Replace('+', '-').Replace('/', '_');
    }
}
