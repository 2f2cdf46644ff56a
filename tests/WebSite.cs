using System.Diagnostics;
using System.Net;
using System.Text.RegularExpressions;

// The site, started with the README's command for every web test and stopped after them.
public sealed class WebSite : IDisposable
{
    public const string Address = "http://127.0.0.1:8080/";
    readonly Process site = Process.Start("bash", Path.Combine(Db.Root, "scripts", "start-web"));

    public WebSite()
    {
        using var http = new HttpClient();
        for (var deadline = DateTime.Now.AddMinutes(5); ; Thread.Sleep(1000))
        {
            try { if (http.GetAsync(Address + "Index.aspx").Result.IsSuccessStatusCode) return; } catch (AggregateException) { }
            if (DateTime.Now > deadline || site.HasExited)
            {
                Dispose(); // xunit does not dispose a fixture whose constructor throws
                throw new TimeoutException("the site did not start");
            }
        }
    }

    public void Dispose()
    {
        if (!site.HasExited) site.Kill(true);
    }
}

[CollectionDefinition("web")]
public class WebCollection : ICollectionFixture<WebSite> { }

// A browser's part: a cookie container, GETs, and postbacks of the last page's hidden fields
// (__VIEWSTATE, __EVENTVALIDATION, …) with the fields given and the control that posts.
public sealed class Browser
{
    readonly HttpClient http = new(new HttpClientHandler { CookieContainer = new CookieContainer() })
        { BaseAddress = new Uri(WebSite.Address) };
    public Uri Url { get; private set; }
    public string Html { get; private set; }

    public string Get(string url) => Send(new HttpRequestMessage(HttpMethod.Get, url));

    // A button posts its name; a LinkButton (or any __doPostBack control) posts __EVENTTARGET.
    public string Click(string button, params string[] namesAndValues) =>
        Post(namesAndValues.Append(button).Append(button).ToArray());

    public string PostBack(string eventTarget, params string[] namesAndValues) =>
        Post(namesAndValues.Append("__EVENTTARGET").Append(eventTarget).ToArray());

    string Post(string[] namesAndValues)
    {
        var fields = Regex.Matches(Html, "<input [^>]*type=\"hidden\"[^>]*>").Select(m => m.Value)
            .ToDictionary(input => Attribute(input, "name"), input => Attribute(input, "value"));
        for (var i = 0; i < namesAndValues.Length; i += 2)
            fields[namesAndValues[i]] = namesAndValues[i + 1];
        return Send(new HttpRequestMessage(HttpMethod.Post, Url) { Content = new FormUrlEncodedContent(fields) });
    }

    static string Attribute(string tag, string name) =>
        WebUtility.HtmlDecode(Regex.Match(tag, $" {name}=\"([^\"]*)\"").Groups[1].Value);

    string Send(HttpRequestMessage request)
    {
        var response = http.SendAsync(request).Result;
        Url = response.RequestMessage.RequestUri;
        return Html = response.Content.ReadAsStringAsync().Result;
    }

    public Browser SignIn(string user = "admin", string password = "admin")
    {
        Get("Index.aspx");
        Click("btn_Login", "txt_UserName", user, "txt_Password", password);
        return this;
    }
}
