// Stand-in for the program's own web server: answers the routes named in the client's Properties.Settings
// with the shapes HttpProvider reads. Content comes from the JSON files in the data folder, what the client
// sends is stored under the received folder. Sign-in and the licence route refuse: the client's RSA key has
// no private half anywhere, so no request can be read and no licence reply can verify; paid modules stay locked.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace IxritraServer
{
    public static class StandInServer
    {
        private const string Refusal = "这是替身服务器：没有授权服务，付费模块保持锁定。";

        /// <summary>
        /// Builds the server on <paramref name="url"/>; the caller runs or starts it.
        /// </summary>
        public static WebApplication Create(string url, string dataDir, string receivedDir)
        {
            var builder = WebApplication.CreateSlimBuilder();
            // The client reads "Message" and "Path" by their exact names.
            builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            var app = builder.Build();
            app.Urls.Add(url);

            // Sign-in and licence.
            app.MapGet("api/application/authenticate", () => Results.Json(new { Message = Refusal }, statusCode: 401));
            app.MapPost("api/account/login", () => Results.Json(new { Message = "这是替身服务器：不能登录。" }, statusCode: 401));
            app.MapPost("api/account/captcha", () => Results.Ok());

            // Content.
            app.MapGet("api/server/name", () => "IXRITRA 替身服务器");
            app.MapGet("api/articles", () => Results.Json(ReadData(dataDir, "articles.json")));
            app.MapGet("articles/{id:int}", (int id) =>
            {
                var article = ReadData(dataDir, "articles.json").AsArray().FirstOrDefault(a => (int)a["Id"] == id);
                if (article == null)
                {
                    return Results.NotFound();
                }

                string title = WebUtility.HtmlEncode((string)article["Title"]);
                return Results.Content($"<!DOCTYPE html><meta charset=\"utf-8\"><title>{title}</title><h1>{title}</h1>" +
                                       $"<p>{WebUtility.HtmlEncode((string)article["Author"])} {article["Time"]}</p>{article["Content"]}",
                    "text/html; charset=utf-8");
            });
            app.MapGet("api/advertising-spaces", (HttpRequest request) =>
            {
                var spaces = ReadData(dataDir, "advertising-spaces.json");
                foreach (var space in spaces.AsArray())
                {
                    space["ImageUrl"] = Absolute(request, space["ImageUrl"]);
                    space["Url"] = Absolute(request, space["Url"]);
                }

                return Results.Json(spaces);
            });
            // The edition query is ignored: one latest version for all editions.
            app.MapGet("api/version/latest/number", () => (string)ReadData(dataDir, "latest-version.json")["VersionString"]);
            app.MapGet("api/version/latest/info", (HttpRequest request) =>
            {
                var version = ReadData(dataDir, "latest-version.json");
                version["DownloadLink"] = Absolute(request, version["DownloadLink"]);
                return Results.Json(version);
            });
            app.MapGet("files/{name}", (string name) =>
            {
                string path = Path.Combine(dataDir, "Files", Path.GetFileName(name));
                if (!File.Exists(path))
                {
                    return Results.NotFound();
                }

                new FileExtensionContentTypeProvider().TryGetContentType(path, out string contentType);
                return Results.File(path, contentType ?? "application/octet-stream", Path.GetFileName(path));
            });
            app.MapGet("contact-us", () => Results.Content(
                "<!DOCTYPE html><meta charset=\"utf-8\"><title>联系我们</title><p>这是替身服务器，没有联系方式。</p>",
                "text/html; charset=utf-8"));
            app.MapGet("api/url-resources/{id}", (string id) => Results.NotFound());

            // Received.
            app.MapPost("api/application/feedback", async (HttpRequest request) =>
            {
                // Only the description is required, as FeedbackDialog checks it.
                var feedback = await JsonNode.ParseAsync(request.Body);
                if (string.IsNullOrEmpty((string)feedback?["Description"]))
                {
                    return Results.BadRequest(new { Message = "请输入您的问题描述。" });
                }

                await File.WriteAllTextAsync(NewFile(receivedDir, "Feedback", ".json"), feedback.ToJsonString());
                return Results.Ok();
            });
            app.MapPost("api/application/log-file", async (HttpRequest request) =>
            {
                var file = (await request.ReadFormAsync()).Files["UploadLogFile"];
                if (file == null)
                {
                    return Results.BadRequest(new { Message = "没有日志文件。" });
                }

                string path = NewFile(receivedDir, "Logs", ".log");
                using (var stream = File.Create(path))
                {
                    await file.CopyToAsync(stream);
                }

                return Results.Json(new { Path = "Logs/" + Path.GetFileName(path) });
            });
            app.MapPost("api/application/usages", async (HttpRequest request) =>
            {
                var usage = await JsonNode.ParseAsync(request.Body);
                await File.WriteAllTextAsync(NewFile(receivedDir, "Usages", ".json"), usage.ToJsonString());
                return Results.Ok();
            });

            return app;
        }

        /// <summary>
        /// Read on every request, so edits to the data files show at once. Comments are allowed in them.
        /// </summary>
        private static JsonNode ReadData(string dataDir, string name) =>
            JsonNode.Parse(File.ReadAllText(Path.Combine(dataDir, name)), null,
                new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip });

        /// <summary>
        /// Links in the data files may be relative to the server, which the client cannot request as they are.
        /// </summary>
        private static string Absolute(HttpRequest request, JsonNode link) =>
            new Uri(new Uri($"{request.Scheme}://{request.Host}/"), (string)link).ToString();

        private static string NewFile(string receivedDir, string folder, string extension)
        {
            string dir = Path.Combine(receivedDir, folder);
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, $"{DateTime.Now:yyyyMMdd-HHmmss}-{Guid.NewGuid():N}{extension}");
        }
    }
}
