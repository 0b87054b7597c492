/*
 * Site is an xUnit fixture that starts the site with the ./run script, waits until it serves
 * pages, and stops it when the tests finish. Browser holds one visitor's cookies, so the ASP.NET
 * session survives from request to request. It also rebuilds Web Forms posts from the last page it
 * fetched. Post and Url read the last response, so a Browser must fetch a page with Get before it
 * can post.
 */
using System.Diagnostics;
using System.Net;
using System.Text.RegularExpressions;

namespace FundsTransferReport.Tests;

/// <summary>Starts ./run, waits until the site answers, and stops it after the tests.</summary>
public sealed class Site : IDisposable
{
    private readonly Process process;

    public Site()
    {
        // The search climbs from the test binaries' folder until it finds a folder holding run.
        // TrimEnd makes GetDirectoryName move one folder up rather than just drop a trailing
        // slash.
        string strRoot = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(strRoot, "run"))) strRoot = Path.GetDirectoryName(strRoot.TrimEnd('/'));
        process = Process.Start(new ProcessStartInfo("bash", Path.Combine(strRoot, "run")) { WorkingDirectory = strRoot });
        using var client = new HttpClient();
        // The site is polled once a second for at most five minutes.
        DateTime dtEnd = DateTime.Now.AddMinutes(5);
        while (true)
        {
            try
            {
                // Error.aspx serves as the readiness probe because it renders without a session. A
                // refused connection arrives through Result as an AggregateException, which means
                // the site is not up yet.
                if (client.GetAsync(Browser.Address + "/src/Error.aspx").Result.IsSuccessStatusCode) return;
            }
            catch (AggregateException)
            {
            }
            // The wait also ends early if the run script has already exited.
            if (DateTime.Now > dtEnd || process.HasExited) throw new TimeoutException("./run did not serve the site");
            Thread.Sleep(1000);
        }
    }

    public void Dispose()
    {
        // kill sends the run script's process a termination signal, and the fixture then waits for
        // it to exit.
        Process.Start("kill", process.Id.ToString()).WaitForExit();
        process.WaitForExit();
    }
}

/// <summary>A browser's part of a visit: cookies, redirects and Web Forms postbacks.</summary>
public sealed class Browser
{
    public const string Address = "http://127.0.0.1:8080";
    /// <summary>
    /// The cookie container keeps the session cookie between requests. The handler follows
    /// redirects by itself, so Response is always the final page.
    /// </summary>
    private readonly HttpClient client = new(new HttpClientHandler { CookieContainer = new CookieContainer() });
    public HttpResponseMessage Response;
    public string Html;

    public Browser(string strUserAgent = "Mozilla/5.0 (X11; Linux x86_64) Firefox/140.0")
    {
        client.DefaultRequestHeaders.Add("User-Agent", strUserAgent);
    }

    public static Browser SignIn(string strQuery, string strUserAgent = null)
    {
        var browser = strUserAgent == null ? new Browser() : new Browser(strUserAgent);
        browser.Get("/stubs/SignIn.aspx?" + strQuery);
        return browser;
    }

    public string Url => Response.RequestMessage.RequestUri.AbsolutePath;

    public Browser Get(string strPath) => Show(client.GetAsync(Address + strPath).Result);

    /// <summary>Posts the form as shown, with the given fields changed (null drops one).</summary>
    public Browser Post(params (string strName, string strValue)[] arrChanges)
    {
        var dictFields = new Dictionary<string, string>();
        // Only text inputs, hidden inputs and checked radios are collected, as a browser would
        // send them. Buttons are left out, so only a button named in the changes counts as
        // clicked. An input with no value attribute is sent as an empty string.
        foreach (Match mInput in Regex.Matches(Html, "<input ([^>]*)>"))
        {
            string strType = Attribute(mInput.Value, "type"), strName = Attribute(mInput.Value, "name");
            if (strType == "hidden" || strType == "text" || (strType == "radio" && mInput.Value.Contains("checked")))
                dictFields[strName] = Attribute(mInput.Value, "value") ?? "";
        }
        foreach (Match mSelect in Regex.Matches(Html, "<select name=\"(\\w+)\".*?</select>", RegexOptions.Singleline))
            dictFields[mSelect.Groups[1].Value] = Attribute(Regex.Match(mSelect.Value, "<option selected[^>]*>|<option[^>]*>").Value, "value");
        // Changes override the collected fields. A null value keeps its key here but is filtered
        // out at 657, so that field is not sent at all.
        foreach (var (strName, strValue) in arrChanges) dictFields[strName] = strValue;
        // The form's action is resolved against the current page's URL, so a relative action posts
        // back to the same folder.
        var uriAction = new Uri(Response.RequestMessage.RequestUri, Attribute(Regex.Match(Html, "<form [^>]*>").Value, "action"));
        return Show(client.PostAsync(uriAction, new FormUrlEncodedContent(dictFields.Where(kv => kv.Value != null))).Result);
    }

    /// <summary>The bank reference numbers of the grid's rows, in order.</summary>
    public string[] Rows => Regex.Matches(Html, ">([HIG]R\\d{4})<").Select(m => m.Groups[1].Value).ToArray();

    private Browser Show(HttpResponseMessage response)
    {
        Response = response;
        Html = response.Content.ReadAsStringAsync().Result;
        return this;
    }

    private static string Attribute(string strTag, string strName)
    {
        // Only double-quoted attributes that follow whitespace are found. The value is
        // HTML-decoded, and a missing attribute gives null.
        Match mValue = Regex.Match(strTag, "\\s" + strName + "=\"([^\"]*)\"");
        return mValue.Success ? WebUtility.HtmlDecode(mValue.Groups[1].Value) : null;
    }
}
