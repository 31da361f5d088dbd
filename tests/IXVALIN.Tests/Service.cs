using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using MySqlConnector;
using Xunit;

// The tests share one database: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IXVALIN.Tests
{
    // The running service on http://127.0.0.1:8080/, its MariaDB database and the mail stand-in's folder
    static class Service
    {
        /// <summary>
        /// One client serves every test. The trailing slash on the base address lets relative paths
        /// like "api/GetActiveSliders" resolve under the root.
        /// </summary>
        static readonly HttpClient Http = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:8080/") };

        public static void Sql(string sql)
        {
            using var con = new MySqlConnection("Server=127.0.0.1;Database=ixvalin;User ID=ixvalin;Password=ixvalin");
            con.Open();
            // Tests pass several semicolon-separated statements in one string, and this single
            // command runs them all.
            new MySqlCommand(sql, con).ExecuteNonQuery();
        }

        public static Task<(HttpStatusCode Status, JsonElement Body)> Get(string url) => Send(HttpMethod.Get, url);

        public static Task<(HttpStatusCode Status, JsonElement Body)> Post(string url, object body = null) => Send(HttpMethod.Post, url, body);

        public static async Task<(HttpStatusCode Status, JsonElement Body)> Send(HttpMethod method, string url, object body = null)
        {
            var request = new HttpRequestMessage(method, url);
            if (body != null)
                request.Content = body as HttpContent ?? JsonContent.Create(body);
            var response = await Http.SendAsync(request);
            string text = await response.Content.ReadAsStringAsync();
            // An empty body gives a default element instead of a parse error. Clone keeps the
            // element usable apart from its document.
            return (response.StatusCode, text.Length == 0 ? default : JsonDocument.Parse(text).RootElement.Clone());
        }

        // One string property of each item of a JSON list
        public static string[] Strings(JsonElement list, string property) =>
            list.EnumerateArray().Select(item => item.GetProperty(property).GetString()).ToArray();

        // The messages that the mail stand-in saved for this recipient
        public static string[] MailsTo(string address)
        {
            // The CRLF after the address makes it match whole, so a longer address starting the
            // same way is not counted.
            return Directory.GetFiles(Environment.GetEnvironmentVariable("IXVALIN_MAIL_DIR"))
                .Select(File.ReadAllText)
                .Where(mail => mail.StartsWith($"X-Envelope-To: {address}\r\n"))
                .ToArray();
        }
    }
}
