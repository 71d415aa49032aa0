using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

// The tests share one running site and its database: they run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Console.Tests
{
    /// <summary>A browser's side of the console: one cookie jar, no automatic redirects.</summary>
    public sealed class Site
    {
        public static readonly string Root = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("PORT") ?? "8080") + "/";
        private readonly HttpClient client;

        public Site()
        {
            client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() })
            {
                BaseAddress = new Uri(Root),
                Timeout = TimeSpan.FromSeconds(120)
            };
        }

        public HttpResponseMessage Get(string path)
        {
            return client.GetAsync(path).GetAwaiter().GetResult();
        }

        public HttpResponseMessage Post(string path, Dictionary<string, string> form)
        {
            return client.PostAsync(path, new FormUrlEncodedContent(form)).GetAwaiter().GetResult();
        }

        /// <summary>Posts a form with one file, as a multipart upload.</summary>
        public HttpResponseMessage Upload(string path, Dictionary<string, string> form, string fileField, string fileName, byte[] content)
        {
            var body = new MultipartFormDataContent();
            foreach (var pair in form) body.Add(new StringContent(pair.Value), pair.Key);
            body.Add(new ByteArrayContent(content), fileField, fileName);
            return client.PostAsync(path, body).GetAwaiter().GetResult();
        }

        public static string Text(HttpResponseMessage response)
        {
            return response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
        }

        /// <summary>Signs in through login.aspx: the Built-in Admin button, or a name and password.</summary>
        public HttpResponseMessage SignIn(string name = null, string password = null)
        {
            string page = Text(Get("login.aspx"));
            var form = new Dictionary<string, string>
            {
                ["__VIEWSTATE"] = Field(page, "__VIEWSTATE"),
                ["__EVENTVALIDATION"] = Field(page, "__EVENTVALIDATION"),
                ["NameTextBox"] = name ?? "",
                ["PasswordTextBox"] = password ?? ""
            };
            if (name == null) form["defaultuser"] = "Built-in Admin";
            else form["LoginButton"] = "Login";
            return Post("login.aspx", form);
        }

        /// <summary>A site signed in as the built-in admin.</summary>
        public static Site Admin()
        {
            var site = new Site();
            site.SignIn();
            return site;
        }

        /// <summary>The value of a named hidden field of a form page (view state and the like).</summary>
        public static string Field(string html, string name)
        {
            Match m = Regex.Match(html, "name=\"" + Regex.Escape(name) + "\"[^>]*value=\"([^\"]*)\"");
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : "";
        }
    }
}
