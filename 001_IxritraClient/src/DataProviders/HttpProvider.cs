/*
 * Wraps the client's HTTP exchanges with its server in one static class. The class shares a single
 * HttpClient, handler and cookie container across all calls. The static constructor builds the
 * handler, adds the saved Session cookie and only then creates the client, so every request
 * carries that cookie. Login and the module check use CreateEncryptedRequest, which AES-encrypts a
 * fresh request id and payload and RSA-encrypts the AES key and IV. Their replies go through
 * VerifyAndGetData, which decrypts the data only when the reply echoes the same id. The other
 * methods post feedback, logs and usage, fetch version, article and advertising data, download
 * files, or open server pages in the browser, logging failures through NLog.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Properties;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using Environment = System.Environment;
using Module = Ixritra.Shared.NetStandard.Models.Module;

namespace Ixritra.Client.DataProviders
{
    /// <summary>
    /// 提供对Http请求调用的类。
    /// </summary>
    public static class HttpProvider
    {
        /// <summary>
        /// 获取或设置当前类的日志对象。
        /// </summary>
        static readonly Logger Logger;
        /// <summary>
        /// 获取或设置发送请求时需要的句柄。
        /// </summary>
        static readonly HttpClientHandler Handler;
        /// <summary>
        /// 获取或设置发送请求的客户端。
        /// </summary>
        static readonly HttpClient Client;

        /// <summary>
        /// 初始化类的新实例。
        /// </summary>
        static HttpProvider()
        {
            Logger = LogManager.GetCurrentClassLogger();
            // Cookies live in the handler's container, so a Session cookie the server sets in any
            // response is captured there and read back by LoginAsync.
            Handler = new HttpClientHandler
            {
                AllowAutoRedirect = true,
                UseCookies = true,
                CookieContainer = new CookieContainer()
            };

            // SetCookies needs Handler to exist and must run before any request. It parses
            // Settings.Default.ServerDomain with the Uri constructor, so a malformed domain throws
            // here and the whole class fails to initialize.
            SetCookies();

            // The 10-second timeout applies to every request sent through this shared client. When
            // it elapses, HttpClient cancels the request with a TaskCanceledException, which
            // GetAvailableModuleAsync turns into a timeout message.
            Client = new HttpClient(Handler)
            {
                Timeout = TimeSpan.FromSeconds(10)
            };
        }

        /// <summary>
        /// 设置用于发送请求的Cookies。
        /// </summary>
        private static void SetCookies()
        {
            // The cookie is scoped to the server's host and the root path, so it is sent with
            // every route on that host. GetAvailableModuleAsync calls this again so that a Session
            // value saved after login is put back into the container before its request.
            Handler.CookieContainer.Add(new Cookie
            {
                Name = @"Session",
                Value = Settings.Default.Session,
                Domain = new Uri(Settings.Default.ServerDomain).Host,
                Path = @"/"
            });
        }

        /// <summary>
        /// 打开联系我们的页面。
        /// </summary>
        public static void OpenContactUsPage()
        {
            // UseShellExecute set to true lets the operating system open the URL with its default
            // handler, such as a browser. Without it, .NET Core would try to start the URL as an
            // executable.
            Process.Start(new ProcessStartInfo(Methods.CombineUrl(Settings.Default.ServerDomain, Settings.Default.ContactUsRoute)) { UseShellExecute = true });
        }

        /// <summary>
        /// 打开资源链接页面。
        /// </summary>
        /// <param name="id">资源链接对应的Id。</param>
        public static void OpenUrl(string id)
        {
            // The id is inserted into the route format with string.Format, so the setting must
            // contain a {0} placeholder. The id is used as given, without URL encoding.
            Process.Start(new ProcessStartInfo(Methods.CombineUrl(Settings.Default.ServerDomain, string.Format(Settings.Default.UrlResourceApiRouteFormat, id))) { UseShellExecute = true });
        }

        /// <summary>
        /// 异步登录服务器。
        /// </summary>
        /// <param name="phoneNumber">手机号码或邮箱。</param>
        /// <param name="captcha">验证码。</param>
        public static async Task LoginAsync(string phoneNumber, string captcha)
        {
            // This single AES instance supplies the random key and IV for the whole exchange. The
            // same pair encrypts the request and decrypts the reply, so the instance must stay
            // alive until VerifyAndGetData has returned.
            using (var aes = new AesCryptoServiceProvider())
            {
                string requestId = Guid.NewGuid().ToString(); //一次会话的唯一的Id，客户端每次请求都会更新。

                var loginInfomation = new Shared.NetStandard.Models.LoginInfomation
                {
                    PhoneNumber = phoneNumber,
                    Captcha = captcha,
                    DeviceId = ConstantValues.DeviceId,
                    IsClient = true
                };

                // The request id, the serialized login data and the RSA-encrypted AES key and IV
                // all travel as Base64 strings inside one EncryptedRequest.
                var encryptedRequest = CreateEncryptedRequest(requestId, aes.Key, aes.IV, loginInfomation);

                string url = Methods.CombineUrl(Settings.Default.ServerDomain, Settings.Default.LoginApiRoute);
                // The form field names match the EncryptedRequest property names, so all four
                // values reach the server under those keys.
                var content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>(@"Base64AesEncryptedId", encryptedRequest.Base64AesEncryptedId),
                    new KeyValuePair<string, string>(@"Base64RsaEncryptedAesKey", encryptedRequest.Base64RsaEncryptedAesKey),
                    new KeyValuePair<string, string>(@"Base64RsaEncryptedAesIv", encryptedRequest.Base64RsaEncryptedAesIv),
                    new KeyValuePair<string, string>(@"Base64AesEncryptedData", encryptedRequest.Base64AesEncryptedData)
                });

                // A failure status code does not throw here; it is checked below. Network errors
                // and timeouts propagate to the caller unwrapped, unlike in SendCaptchaAsync.
                var response = await Client.PostAsync(url, content);
                var responseString = await response.Content.ReadAsStringAsync();

                if (response.IsSuccessStatusCode)
                {
                    // VerifyAndGetData returns false when the echoed id differs, when decryption
                    // or parsing fails, and when the server really answers false. Every one of
                    // these cases ends in the AuthenticationException branch below.
                    var resultData = VerifyAndGetData<bool>(JsonFileProvider.Deserialize<Shared.NetStandard.Models.EncryptedResponse>(responseString), requestId, aes.Key, aes.IV);
                    if (resultData)
                    {
                        // On success, the Session cookie the server set in this response is taken
                        // from the shared container and saved to user settings. Later runs then
                        // start with it through SetCookies.
                        foreach (Cookie c in Handler.CookieContainer.GetCookies(new Uri(Settings.Default.ServerDomain)))
                        {
                            if (c.Name == @"Session")
                            {
                                Settings.Default.Session = c.Value;
                                Settings.Default.Save();
                            }
                        }
                    }
                    else
                    {
                        Logger.Error(@"服务器响应验签无效.");
                        throw new AuthenticationException(@"无法登陆服务器，请重试。");
                    }
                }
                else
                {
                    // Error bodies are parsed as JSON. A body that is not JSON makes JObject.Parse
                    // throw its own parse exception instead of either exception below.
                    if (JObject.Parse(responseString).TryGetValue(@"Message", out var token))
                    {
                        throw new Exception(token.Value<string>());
                    }

                    throw new Exception(@"无法登陆服务器，请重试。");
                }
            }
        }

        /// <summary>
        /// 异步发送验证码。
        /// </summary>
        /// <param name="userId">手机号码或邮箱。</param>
        public static async Task SendCaptchaAsync(string userId)
        {
            string url = Methods.CombineUrl(Settings.Default.ServerDomain, Settings.Default.SendCaptchaApiRoute);
            var content = new FormUrlEncodedContent(new[]
            {
                new KeyValuePair<string, string>(@"userId", userId)
            });

            // A WebException carries the server's own message and reaches the caller unchanged.
            // Any other failure, such as a network error, a timeout or a body that is not JSON, is
            // replaced by a generic connection message.
            try
            {
                var response = await Client.PostAsync(url, content);
                if (!response.IsSuccessStatusCode)
                {
                    if (JObject.Parse(await response.Content.ReadAsStringAsync()).TryGetValue(@"Message", out var token))
                    {
                        // Wrapping the server's Message in a WebException routes it to the first
                        // catch rather than the general one.
                        throw new WebException(token.Value<string>());
                    }
                }
            }
            catch (WebException we)
            {
                Logger.Error(we, @"无法发送验证码。");
                throw new Exception(we.Message);
            }
            catch (Exception e)
            {
                Logger.Error(e, @"无法发送验证码.");
                throw new Exception(@"无法获取验证码，请检查您的网络连接后重试。");
            }
        }

        /// <summary>
        /// 异步提交软件反馈信息。
        /// </summary>
        /// <param name="feedback">代表软件反馈的实例。</param>
        /// <returns>表示该异步调用是否返回成功的任务。</returns>
        public static async Task<bool> SubmitFeedbackAsync(ApplicationFeedback feedback)
        {
            string url = Methods.CombineUrl(Settings.Default.ServerDomain, Settings.Default.ApplicationFeedbackApiRoute);
            string json = JsonFileProvider.Serialize(feedback);
            // The feedback object is sent as a UTF-8 JSON body, not as form fields.
            var content = new StringContent(json, Encoding.UTF8, @"application/json");

            try
            {
                var response = await Client.PostAsync(url, content);

                // Failure statuses and exceptions both end in false, so callers only learn success
                // or failure; the details go to the log.
                if (response.IsSuccessStatusCode)
                {
                    return true;
                }

                string responseString = await response.Content.ReadAsStringAsync();
                Logger.Error(@"无法向地址{0}提交反馈{1}, 响应码{2}, 响应内容{3}.", url, json, response.StatusCode, responseString);
                return false;
            }
            catch (Exception e)
            {
                Logger.Error(e, @"无法向地址{0}提交反馈{1}.", url, json);
                return false;
            }
        }

        /// <summary>
        /// 向服务器异步上传日志文件。
        /// </summary>
        /// <returns>返回服务器上日志文件路径的任务。</returns>
        public static async Task<string> UploadLatestLogFile()
        {
            string url = Methods.CombineUrl(Settings.Default.ServerDomain, Settings.Default.UploadLogFileApiRoute);

            // An empty or null path fails fast, before any file access or request.
            if (string.IsNullOrEmpty(ConstantValues.LatestLogFilePath))
            {
                throw new Exception(@"找不到日志文件。");
            }

            var content = new MultipartFormDataContent();
            // The whole log file is read into memory first. This runs outside the try, so a
            // missing or locked file throws its own IO exception to the caller.
            var file = new StreamContent(new MemoryStream(File.ReadAllBytes(ConstantValues.LatestLogFilePath)));
            content.Add(file, @"UploadLogFile", @"LatestLogFile.log");

            try
            {
                var response = await Client.PostAsync(url, content);
                string responseString = await response.Content.ReadAsStringAsync();

                // Success needs both a 2xx status and a JSON body with a Path property. Anything
                // else is logged and thrown as a WebException, which the catch below wraps with
                // the cause attached.
                if (response.IsSuccessStatusCode &&
                    JObject.Parse(responseString).TryGetValue(@"Path", out var token))
                {
                    return token.Value<string>();
                }

                Logger.Error(@"无法向地址{0}上传日志文件, 响应码{1}, 响应内容{2}.", url, response.StatusCode, responseString);
                throw new WebException();
            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw new Exception(@"无法向服务器上传日志文件。", e);
            }
        }

        /// <summary>
        /// 异步获取客户可使用的产品模块。
        /// </summary>
        /// <param name="url">进行请求的地址。</param>
        /// <returns>返回可使用的产品模块的任务。</returns>
        public static async Task<IEnumerable<Module>> GetAvailableModuleAsync(string url)
        {
            string errorMessage = string.Empty; //异常成功没有抓到时允许返回空消息。
            SetCookies(); //更新Cookie以传输进程里保存的最新的Session。

            using (var aes = new AesCryptoServiceProvider())
            {
                string requestId = Guid.NewGuid().ToString(); //一次会话的唯一的Id，客户端每次请求都会更新。

                var applicationAuthentication = new Shared.NetStandard.Models.ApplicationAuthentication
                {
                    MacAddress = ConstantValues.DeviceId,
                    Edition = ConnectionStates.Edition,
                    ApplicationVersionString = ConstantValues.SoftwareVersion.ToString()
                };

                var encryptedRequest = CreateEncryptedRequest(requestId, aes.Key, aes.IV, applicationAuthentication);

                // Every public property of the encrypted request that is not null becomes a query
                // parameter named after that property.
                var properties = encryptedRequest.GetType().GetProperties();
                // Values are URL-encoded because Base64 contains '+', '/' and '='. For example, a
                // value "ab+c=" is sent as "ab%2Bc%3D"; unencoded, the '+' would be read as a
                // space.
                var queryString = properties.Where(p => p.GetValue(encryptedRequest, null) != null)
                                              .Select(p => $"{p.Name}={WebUtility.UrlEncode(p.GetValue(encryptedRequest, null).ToString())}");

                string query = string.Join(@"&", queryString.ToArray());
                url = $"{url}?{query}"; //实现Query String传值，这样服务器能直接看到传过来的值。

                try
                {
                    var response = await Client.GetAsync(url);
                    string responseString = await response.Content.ReadAsStringAsync();

                    if (response.IsSuccessStatusCode)
                    {
                        // As in LoginAsync, a mismatched id or a failed decryption yields null,
                        // the default for List, instead of throwing.
                        return VerifyAndGetData<List<Module>>(JsonFileProvider.Deserialize<Shared.NetStandard.Models.EncryptedResponse>(responseString), requestId, aes.Key, aes.IV);
                    }
                    else
                    {
                        Logger.Error(@"服务器返回{0}状态码， 回应{1}。", response.StatusCode, responseString);
                        if (JObject.Parse(responseString).TryGetValue(@"Message", out var token))
                        {
                            errorMessage = token.Value<string>();
                        }

                        // A 401 status becomes an AuthenticationException, which the first catch
                        // rethrows untouched. Any other failure status throws a plain Exception,
                        // which the second catch receives like a network error.
                        if (response.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            throw new AuthenticationException(errorMessage);
                        }
                        else
                        {
                            throw new Exception(errorMessage);
                        }
                    }
                }
                catch (AuthenticationException)
                {
                    // Rethrowing keeps authentication failures apart from connection failures. It
                    // also skips marking the connection as lost.
                    throw;
                }
                catch (Exception e)
                {
                    // Every non-authentication failure sets the shared connection state to false,
                    // including server error statuses thrown just above.
                    ConnectionStates.IsConnected = false;
                    Logger.Error(e, @"无法连接到服务器.");
                    // HttpClient reports its timeout as a TaskCanceledException, whose own message
                    // is replaced here by a timeout note.
                    string innerMessage = e is TaskCanceledException ? @"连接超时。" : e.Message;
                    errorMessage = @"无法连接到服务器，请重试。" + Environment.NewLine + @"错误信息：" + innerMessage;
                    throw new Exception(errorMessage, e);
                }
            }
        }

        /// <summary>
        /// 请求并获取服务器名称。
        /// </summary>
        /// <param name="url">进行请求的地址。</param>
        public static async Task<string> GetServerNameAsync(string url)
        {
            try
            {
                // The body is returned whatever the status code, so an error page comes back as
                // text. Only exceptions map to an empty string.
                HttpResponseMessage response = await Client.GetAsync(url);
                return await response.Content.ReadAsStringAsync();
            }
            catch (Exception e)
            {
                Logger.Error(e, @"无法连接到服务器.");
                return string.Empty;
            }
        }

        /// <summary>
        /// 请求解除Session。
        /// </summary>
        /// <param name="url">进行请求的地址。</param>
        public static async Task DisconnectAuthenticationAsync(string url)
        {
            try
            {
                // The response status is ignored, and failures are only logged, so the caller
                // never learns whether the session was removed.
                await Client.DeleteAsync(url);
            }
            catch (Exception e)
            {
                Logger.Error(e, @"无法连接到服务器.");
            }
        }

        /// <summary>
        /// 异步向服务器提交一次软件使用记录信息。
        /// </summary>
        /// <returns>表示该异步操作的任务。</returns>
        public static async Task SendApplicationUsageAsync()
        {
            // The usage record spans from this process's start time to the moment of the call.
            var usage = new ApplicationUsage
            {
                DeviceId = ConstantValues.DeviceId,
                Is64BitOs = Environment.Is64BitOperatingSystem,
                StartTime = Process.GetCurrentProcess().StartTime,
                EndTime = DateTime.Now,
                OsVersionString = Environment.OSVersion.Version.ToString(),
                ApplicationVersionString = ConstantValues.SoftwareVersion.ToString(),
                ApplicationEdition = Instances.EditionManager.ApplicationEdition,
            };

            var content = new StringContent(JsonFileProvider.Serialize(usage), Encoding.UTF8, @"application/json");
            try
            {
                string url = Methods.CombineUrl(Settings.Default.ServerDomain, Settings.Default.ApplicationUsagesApiRoute);
                // Sending is best effort: the status is ignored and exceptions are only logged.
                await Client.PostAsync(url, content);
            }
            catch (Exception e)
            {
                Logger.Error(e, @"无法发送软件使用记录.");
            }
        }

        /// <summary>
        /// 打开文章。
        /// </summary>
        /// <param name="id">文章Id。</param>
        public static void OpenArticlePage(int id)
        {
            // The article id fills the {0} placeholder of the route format setting.
            Process.Start(new ProcessStartInfo(Methods.CombineUrl(Settings.Default.ServerDomain,
                string.Format(Settings.Default.ArticleRouteFormat, id))) { UseShellExecute = true });
        }

        /// <summary>
        /// 异步获取最新的软件版本号。
        /// </summary>
        /// <returns>异步请求获取最新软件版本模型。</returns>
        public static async Task<ApplicationVersion> GetLatestApplicationVersionAsync(Shared.NetStandard.Enumerations.ApplicationEditions applicationEdition)
        {
            try
            {
                string url = Methods.CombineUrl(Settings.Default.ServerDomain, Settings.Default.LatestVersionInfoApiRoute);
                // String interpolation writes the enum member's name, not its numeric value, into
                // the query.
                url += $"?edition={applicationEdition}";
                return JsonFileProvider.Deserialize<ApplicationVersion>(await Client.GetStringAsync(url));
            }
            catch (Exception e)
            {
                Logger.Error(e, @"无法获取最新的软件版本信息.");
                throw;
            }
        }

        /// <summary>
        /// 检查服务器是否有新版本的应用程序。
        /// </summary>
        /// <returns>表示异步操作的任务。如果服务器上有新的应用程序，那么得到的结果为<code>true</code>，
        /// 否则得到的结果为<code>false</code>。</returns>
        public static async Task<bool> CheckIfNewVersionReleasedAsync(Shared.NetStandard.Enumerations.ApplicationEditions applicationEdition)
        {
            string url = Methods.CombineUrl(Settings.Default.ServerDomain, Settings.Default.LatestVersionNumberApiRoute);
            url += $"?edition={applicationEdition}";
            // The result is true only when the server's version is strictly greater; for example,
            // 1.3.0 against 1.2.9 gives true, and equal versions give false. A body that is not a
            // version string makes Version.Parse throw, and nothing here catches it.
            return Version.Parse(await Client.GetStringAsync(url)) >
                   ConstantValues.SoftwareVersion;
        }

        /// <summary>
        /// 异步下载文件到本地。
        /// </summary>
        /// <param name="remoteUrl">下载文件的地址。</param>
        /// <param name="localUrl">本地存储下载下来的文件的地址。</param>
        /// <param name="progress">用于报告下载进度的对象。</param>
        /// <param name="token">代表异步操作的取消对象。</param>
        /// <returns>返回执行的任务。</returns>
        public static async Task DownloadFileToLocalAsync(string remoteUrl, string localUrl, IProgress<double> progress = null, CancellationToken token = default(CancellationToken))
        {
            // ResponseHeadersRead returns as soon as the headers arrive, so the body is streamed
            // to disk in chunks instead of buffered whole in memory.
            var response = await Client.GetAsync(remoteUrl, HttpCompletionOption.ResponseHeadersRead, token);

            if (!response.IsSuccessStatusCode)
            {
                throw new Exception($"The request returned with HTTP status code {response.StatusCode}");
            }

            // Without a Content-Length header, total stays -1 and no progress is reported, though
            // the file is still written completely.
            long total = response.Content.Headers.ContentLength ?? -1L;
            bool canReportProgress = total != -1 && progress != null;

            // FileMode.Create truncates any existing file at localUrl. A cancelled or failed
            // download therefore leaves a partial file behind.
            using (var stream = await response.Content.ReadAsStreamAsync())
            using (var fileStream = new FileStream(localUrl, FileMode.Create))
            {
                long totalRead = 0L;
                var buffer = new byte[4096];
                var isMoreToRead = true;

                do
                {
                    // Cancellation is checked before each chunk and is also passed to ReadAsync,
                    // so a stalled read can be cancelled too.
                    token.ThrowIfCancellationRequested();

                    var read = await stream.ReadAsync(buffer, 0, buffer.Length, token);

                    // A read of zero bytes marks the end of the stream and ends the loop.
                    if (read == 0)
                    {
                        isMoreToRead = false;
                    }
                    else
                    {
                        fileStream.Write(buffer, 0, read);

                        totalRead += read;

                        if (canReportProgress)
                        {
                            // Progress is reported as a percentage. For example, 8192 bytes read
                            // of 16384 reports 50; multiplying by 1d forces floating-point
                            // division.
                            progress.Report(totalRead * 1d / (total * 1d) * 100);
                        }
                    }
                }
                while (isMoreToRead);
            }
        }

        /// <summary>
        /// 异步获取服务器数据的名称。
        /// </summary>
        /// <param name="remoteUrl">下载文件的地址。</param>
        /// <param name="token">代表异步操作的取消对象。</param>
        /// <returns>返回服务器建议的文件名。</returns>
        public static async Task<string> GetRemoteFileNameAsync(string remoteUrl, CancellationToken token = default(CancellationToken))
        {
            try
            {
                // Only the headers are read, and the response is disposed right after. When there
                // is no Content-Disposition header, ContentDisposition is null, the
                // NullReferenceException is caught, and null is returned.
                using (var response = await Client.GetAsync(remoteUrl, HttpCompletionOption.ResponseHeadersRead, token))
                return response.Content.Headers.ContentDisposition.FileName;
            }
            catch (Exception e)
            {
                Logger.Error(e, @"无法从地址{0}获取建议的文件名.", remoteUrl);
                return null;
            }
        }

        /// <summary>
        /// 异步获取所有有效的软件广告位信息。
        /// </summary>
        /// <returns>异步请求获取所有软件广告位信息。</returns>
        public static async Task<IEnumerable<Shared.NetStandard.Models.AdvertisingSpace>> GetAdvertisingSpacesAsync()
        {
            try
            {
                string url = Methods.CombineUrl(Settings.Default.ServerDomain, Settings.Default.AdvertisingSpacesApiRoute);
                // GetStringAsync throws on a failure status as well as on network errors. Every
                // failure is logged and rethrown to the caller.
                return JsonFileProvider.Deserialize<List<Shared.NetStandard.Models.AdvertisingSpace>>(await Client.GetStringAsync(url));
            }
            catch (Exception e)
            {
                Logger.Error(e, @"获取软件广告位信息时出错.");
                throw;
            }
        }

        /// <summary>
        /// 异步获取最新的精选文章。
        /// </summary>
        /// <returns>异步请求获取所有精选文章。</returns>
        public static async Task<IEnumerable<Article>> GetArticlesAsync()
        {
            try
            {
                string url = Methods.CombineUrl(Settings.Default.ServerDomain, Settings.Default.ArticlesApiRoute);
                // Error handling here matches GetAdvertisingSpacesAsync: the failure is logged,
                // then rethrown unchanged.
                return JsonFileProvider.Deserialize<List<Article>>(await Client.GetStringAsync(url));
            }
            catch (Exception e)
            {
                Logger.Error(e, @"获取精选文章时出错.");
                throw;
            }
        }

        /// <summary>
        /// 创建一个指示进行本次加密操作的便签。
        /// </summary>
        /// <param name="id">用于加密的Aes Id.</param>
        /// <param name="aesKey">用于加密的Aes密钥。</param>
        /// <param name="aesIv">用于加密的Aes初始化向量。</param>
        /// <param name="data">用于加密的数据。</param>
        /// <returns>一个载有加密数据信息的EncryptedRequest实例。</returns>
        private static Shared.NetStandard.Models.EncryptedRequest CreateEncryptedRequest(
            string id, byte[] aesKey, byte[] aesIv, object data) => new Shared.NetStandard.Models.EncryptedRequest
            {
                Base64AesEncryptedId = Convert.ToBase64String(CryptoProvider.AesEncrypt(id, aesKey, aesIv)),
                Base64RsaEncryptedAesKey = Convert.ToBase64String(CryptoProvider.RsaEncrypt(Instances.EditionManager.RsaPublicParameters, aesKey)),
                Base64RsaEncryptedAesIv = Convert.ToBase64String(CryptoProvider.RsaEncrypt(Instances.EditionManager.RsaPublicParameters, aesIv)),
                Base64AesEncryptedData = Convert.ToBase64String(CryptoProvider.AesEncrypt(JsonFileProvider.Serialize(data), aesKey, aesIv))
            };
        /// <summary>
        /// 验证签名并获取数据.
        /// </summary>
        /// <param name="response">一个包含已经完成验签的数据的EncryptedResponse对象实例。</param>
        /// <param name="id">用于加密的Aes Id.</param>
        /// <param name="aesKey">用于加密的Aes密钥。</param>
        /// <param name="aesIv">用于加密的Aes初始化向量。</param>
        private static T VerifyAndGetData<T>(Shared.NetStandard.Models.EncryptedResponse response, string id, byte[] aesKey, byte[] aesIv)
        {
            try
            {
                // The echoed id must equal this request's GUID exactly. A reply that belongs to
                // another request yields default(T): false for bool, null for a list.
                if (response.Id == id)
                {
                    // The reply data is decrypted with the same key and IV that were sent, and the
                    // resulting JSON is deserialized into T.
                    return JsonFileProvider.Deserialize<T>(CryptoProvider.AesDecrypt(Convert.FromBase64String(response.Base64AesEncryptedData), aesKey, aesIv));
                }

                return default(T);
            }
            catch (Exception e)
            {
                // Any exception, including a NullReferenceException from a null response, is
                // logged and swallowed, so callers get default(T) instead.
                Logger.Error(e);
                return default(T);
            }     
        }
    }
}
