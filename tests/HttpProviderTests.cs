/*
 * Runs the client's HttpProvider and EditionManager against a local server and checks what comes
 * back or what the server stored. The fixture starts one server for the whole test class on a
 * loopback port, then writes its address into the client's ServerDomain setting through
 * reflection. That setting must be in place before any test calls the client. Read tests check
 * parsed articles, advertising spaces and version data. Upload tests read back the files the
 * server wrote under ReceivedDirectory. Refusal tests check the exact exception types and
 * messages.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Authentication;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Models;
using Ixritra.Shared.NetStandard.Enumerations;
using IxritraServer;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace Ixritra.Tests
{
    /// <summary>
    /// The stand-in server, started once on a free loopback port, with the client's ServerDomain setting
    /// pointed at it before the tests call HttpProvider.
    /// </summary>
    public sealed class StandInServerFixture : IAsyncLifetime
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so each fixture gets a fresh folder
        /// and files from earlier runs never count.
        /// </summary>
        public string ReceivedDirectory { get; } = Path.Combine(Path.GetTempPath(), "ixritra-received-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Null until InitializeAsync runs.
        /// </summary>
        public WebApplication Server { get; private set; }

        public async Task InitializeAsync()
        {
            // Port 0 lets the operating system pick a free port. The second argument is the Data
            // folder copied beside the test assembly, which the download test also reads directly.
            Server = StandInServer.Create("http://127.0.0.1:0", Path.Combine(AppContext.BaseDirectory, "Data"), ReceivedDirectory);
            await Server.StartAsync();
            // Urls holds the address actually bound only after StartAsync. The trailing slash lets
            // tests build routes as ServerDomain + "articles/2".
            HttpProviderTests.ClientSettings["ServerDomain"] = Server.Urls.Single() + "/";
        }

        public async Task DisposeAsync()
        {
            // The server is disposed first, so nothing writes into the folder while it is deleted
            // recursively.
            await Server.DisposeAsync();
            if (Directory.Exists(ReceivedDirectory))
            {
                Directory.Delete(ReceivedDirectory, true);
            }
        }
    }

    /// <summary>
    /// The tests change the process environment (the per-user data folder), so they run alone.
    /// </summary>
    [CollectionDefinition(nameof(HttpProviderTests), DisableParallelization = true)]
    public class HttpProviderCollection
    {
    }

    /// <summary>
    /// The name must match the CollectionDefinition above for DisableParallelization to apply.
    /// </summary>
    [Collection(nameof(HttpProviderTests))]
    public sealed class HttpProviderTests : UserDataTests, IClassFixture<StandInServerFixture>
    {
        /// <summary>
        /// One server instance is shared by every test in the class, so the files it receives pile
        /// up across tests.
        /// </summary>
        private readonly StandInServerFixture _server;
        public HttpProviderTests(StandInServerFixture server)
        {
            _server = server;
        }

        /// <summary>
        /// The client's Properties.Settings (internal), through its public base.
        /// </summary>
        internal static SettingsBase ClientSettings =>
            (SettingsBase)typeof(HttpProvider).Assembly.GetType("Ixritra.Client.Properties.Settings").GetProperty("Default").GetValue(null);

        private static string ServerDomain => (string)ClientSettings["ServerDomain"];

        [Fact]
        public async Task ArticlesPane_ListsTheArticles()
        {
            // ToList lets the result be indexed and enumerated more than once; index 1 is the
            // article with Id 2.
            var articles = (await HttpProvider.GetArticlesAsync()).ToList();

            Assert.Equal(new[] { 1, 2, 3 }, articles.Select(x => x.Id));
            var article = articles[1];
            Assert.Equal("外啮合圆柱齿轮变位系数的选择", article.Title);
            Assert.Equal(ArticleCategory.ExternalCylindricalGear, article.Category);
            Assert.Equal(new DateTime(2024, 4, 15, 10, 30, 0), article.Time);
        }

        [Fact]
        public async Task Article_OpensByItsAddress()
        {
            // The address OpenArticlePage hands to the browser.
            string url = Methods.CombineUrl(ServerDomain, string.Format((string)ClientSettings["ArticleRouteFormat"], 2));

            // A plain HttpClient fetches the page the way a browser would, outside HttpProvider.
            using (var client = new HttpClient())
            {
                // CombineUrl joins the domain, which ends in "/", with the formatted route without
                // doubling the slash.
                Assert.Equal(ServerDomain + "articles/2", url);
                Assert.Contains("<h1>外啮合圆柱齿轮变位系数的选择</h1>", await client.GetStringAsync(url));
            }
        }

        [Fact]
        public async Task AdvertisingSpaces_AreShownWithImagesFromTheServer()
        {
            // Headers come back in the server's order; the first space links to article 2.
            var spaces = (await HttpProvider.GetAdvertisingSpacesAsync()).ToList();

            Assert.Equal(new[] { "齿轮设计精选文章", "行星轮系设计入门" }, spaces.Select(x => x.Header));
            Assert.Equal(ServerDomain + "articles/2", spaces[0].Url);
            using (var client = new HttpClient())
            {
                // The image is fetched from the ImageUrl the client was given, so it must resolve
                // against the same server.
                var image = await client.GetAsync(spaces[0].ImageUrl);
                Assert.Equal("image/png", image.Content.Headers.ContentType.MediaType);
            }
        }

        [Fact]
        public async Task Feedback_IsSubmittedWithTheLatestLogFile()
        {
            // As FeedbackDialog does when "upload the log file" is ticked.
            File.WriteAllText(Path.Combine(ConstantValues.AppDataSubLogsDirectory, "2024-06-01.log"), "计算出错");

            // The returned path is relative to the server's received folder and goes into the
            // feedback as LogFilename.
            string logPath = await HttpProvider.UploadLatestLogFile();
            var feedback = new ApplicationFeedback { Description = "导出报告时出错", Contact = "13800000000", LogFilename = logPath };
            Assert.True(await HttpProvider.SubmitFeedbackAsync(feedback));

            // The uploaded log must hold exactly the text written above.
            Assert.Equal("计算出错", File.ReadAllText(Path.Combine(_server.ReceivedDirectory, logPath)));
            // Feedback files from other tests stay in the shared folder, so the record is picked
            // by its LogFilename.
            var stored = Received("Feedback").Select(x => JsonNode.Parse(File.ReadAllText(x)))
                .Single(x => (string)x["LogFilename"] == logPath);
            Assert.Equal("导出报告时出错", (string)stored["Description"]);
        }

        [Fact]
        public async Task Feedback_WithoutDescription_IsRefused()
        {
            // Counts before and after, because the shared folder may already hold feedback from
            // other tests.
            int before = Received("Feedback").Length;

            // Without a Description the call returns false and the server stores no file.
            Assert.False(await HttpProvider.SubmitFeedbackAsync(new ApplicationFeedback { Contact = "13800000000" }));

            Assert.Equal(before, Received("Feedback").Length);
        }

        [Fact]
        public async Task NewVersionCheck_FindsNoNewerVersion()
        {
            // Expects false against the server's version data for the Free edition.
            Assert.False(await HttpProvider.CheckIfNewVersionReleasedAsync(ApplicationEditions.Free));
        }

        [Fact]
        public async Task LatestVersionInfo_IsRead()
        {
            var version = await HttpProvider.GetLatestApplicationVersionAsync(ApplicationEditions.Free);

            Assert.Equal(ApplicationEditions.Free, version.Edition);
            // Comparing Version values rather than strings makes the check independent of how the
            // string is written.
            Assert.Equal(new Version(1, 0, 0, 0), Version.Parse(version.VersionString));
            Assert.Equal(ServerDomain + "files/IXRITRA-Setup.txt", version.DownloadLink);
        }

        [Fact]
        public async Task NewVersion_IsDownloadedWithItsProgress()
        {
            // As NewVersionDialog does, without starting the downloaded file.
            var version = await HttpProvider.GetLatestApplicationVersionAsync(ApplicationEditions.Free);
            // The local file name comes from the server, not from the link text.
            string name = await HttpProvider.GetRemoteFileNameAsync(version.DownloadLink);
            // Root comes from the UserDataTests base.
            string path = Path.Combine(Root, name);
            var progress = new ProgressRecorder();

            // The client reports progress through IProgress<double> while it writes to the path.
            await HttpProvider.DownloadFileToLocalAsync(version.DownloadLink, path, progress);

            Assert.Equal("IXRITRA-Setup.txt", name);
            // Compares against the source file the server serves from Data/Files.
            Assert.Equal(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Data", "Files", name)), File.ReadAllBytes(path));
            Assert.Equal(version.Bytes, new FileInfo(path).Length);
            // The last report is 100, so progress is given in percent.
            Assert.Equal(100, progress.Values.Last());
        }

        [Fact]
        public async Task ApplicationUsage_IsSentWhenTheProgramCloses()
        {
            // Single expects exactly one usage file, so no other test in the class may trigger the
            // closing path.
            await Instances.EditionManager.OnClosingAsync();

            var usage = JsonNode.Parse(File.ReadAllText(Received("Usages").Single()));
            Assert.Equal(ConstantValues.SoftwareVersion.ToString(), (string)usage["ApplicationVersionString"]);
            Assert.Equal((int)ApplicationEditions.Free, (int)usage["ApplicationEdition"]);
        }

        [Fact]
        public async Task ServerName_IsRead()
        {
            Assert.Equal("IXRITRA 替身服务器", await Instances.EditionManager.GetServerNameAsync());
        }

        [Fact]
        public async Task Captcha_IsSentAndLogin_IsRefusedWithTheServersMessage()
        {
            await HttpProvider.SendCaptchaAsync("13800000000");

            // ThrowsAsync<Exception> matches the exact type, so a subclass of Exception would fail
            // this test.
            var exception = await Assert.ThrowsAsync<Exception>(() => HttpProvider.LoginAsync("13800000000", "123456"));
            Assert.Equal("这是替身服务器：不能登录。", exception.Message);
        }

        [Fact]
        public async Task Authentication_IsRefused_ProgramStaysDisconnectedWithoutModules()
        {
            // An AuthenticationException is what makes the main window open the edition dialog.
            var exception = await Assert.ThrowsAsync<AuthenticationException>(() => Instances.EditionManager.AuthenticateAsync());

            Assert.Equal("这是替身服务器：没有授权服务，付费模块保持锁定。", exception.Message);
            // Even after the refusal, the connection state must show no connection and no paid
            // modules.
            Assert.False(ConnectionStates.IsConnected);
            Assert.Empty(ConnectionStates.AvailableModules);
            Assert.False(ConnectionStates.IsModuleAvailable(ModuleNames.GleasonSpiralBevelGear));
        }

        /// <summary>
        /// A missing folder counts as no files received, so counts can start at zero.
        /// </summary>
        private string[] Received(string folder)
        {
            string dir = Path.Combine(_server.ReceivedDirectory, folder);
            return Directory.Exists(dir) ? Directory.GetFiles(dir) : new string[0];
        }

        /// <summary>
        /// Keeps every reported value in order, so a test can check the final one.
        /// </summary>
        private sealed class ProgressRecorder : IProgress<double>
        {
            public List<double> Values { get; } = new List<double>();

            public void Report(double value) => Values.Add(value);
        }
    }
}
