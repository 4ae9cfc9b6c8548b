// Rules the online jobs rest on, through the game's own code: how a web reply is classed, how text is cut, how values are kept.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class RulesTests
{
    /// <summary>
    /// Binds port 0 on loopback so the OS hands out an unused port, reads the port, and releases
    /// it. The caller uses it for its own listener or, with nothing listening, for a refused
    /// connection.
    /// </summary>
    static int FreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    [Theory]
    [InlineData(400, "{\"error_description\":\"The user name or password is incorrect.\"}", ENUMS.WWWStatus.ERROR_BAD_REQUEST_USERNAME_PASS_INCORRECT)]
    [InlineData(400, "Bad Request", ENUMS.WWWStatus.ERROR_BAD_REQUEST)]
    [InlineData(200, "{\"status\":\"registered\"}", ENUMS.WWWStatus.REGISTERED)]
    [InlineData(200, "{\"status\":\"Username is already taken.\"}", ENUMS.WWWStatus.ERROR_IS_ALREADY_TAKEN)]
    [InlineData(200, "{\"position\":3}", ENUMS.WWWStatus.NO_STATUS)]
    public void CheckHttpRequestStatus_ClassesAReply(int status, string body, ENUMS.WWWStatus expected)
    {
        string url = "http://127.0.0.1:" + FreePort() + "/";
        var listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        // Answers exactly one request on a background task with the given status and body; the
        // request's method and path are not checked.
        var answer = Task.Run(() =>
        {
            var ctx = listener.GetContext();
            var bytes = Encoding.UTF8.GetBytes(body);
            ctx.Response.StatusCode = status;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        });
        // Passing bytes makes WWW send a POST; the body content does not matter here.
        var reply = new WWW(url + "api", new byte[] { 1 });
        // Waiting lets the responder finish before the listener is closed.
        answer.Wait();
        listener.Close();
        // A 400 whose body has error_description is the username/password case, while a 400 with a
        // plain body is a generic bad request. A 200 is classed by its "status" text, and a 200
        // without one gives NO_STATUS.
        Assert.Equal(expected, GlobalFunctions.CheckHttpRequestStatus(reply));
    }

    [Fact]
    public void CheckHttpRequestStatus_TellsUnresolvedHostFromRefusedConnection()
    {
        // Clears GAME_SERVER so both URLs are used as written.
        Environment.SetEnvironmentVariable("GAME_SERVER", null);
        Assert.Equal(ENUMS.WWWStatus.ERROR_COULD_NOT_RESOLVE_HOST, GlobalFunctions.CheckHttpRequestStatus(new WWW("https://game-service.example/Token", new byte[] { 1 })));
        // The released port has nothing listening, so the connection is refused, which is classed
        // apart from a host that does not resolve.
        Assert.Equal(ENUMS.WWWStatus.ERROR_COULD_NOT_CONNECT_TO_HOST, GlobalFunctions.CheckHttpRequestStatus(new WWW("http://127.0.0.1:" + FreePort() + "/Token", new byte[] { 1 })));
    }

    [Theory]
    [InlineData(ENUMS.TruncateOptions.None, "hello wo")]
    [InlineData(ENUMS.TruncateOptions.IncludeEllipsis, "hello...")]
    [InlineData(ENUMS.TruncateOptions.FinishWord, "hello")]
    [InlineData(ENUMS.TruncateOptions.FinishWord | ENUMS.TruncateOptions.IncludeEllipsis, "hello...")]
    [InlineData(ENUMS.TruncateOptions.FinishWord | ENUMS.TruncateOptions.AllowLastWordToGoOverMaxLength, "hello world")]
    public void TruncateString_CutsByItsOptions(ENUMS.TruncateOptions options, string expected)
    {
        // Cutting "hello world foo" to 8: None cuts at 8 characters, "hello wo". IncludeEllipsis
        // counts the "..." within the 8, giving "hello...". FinishWord backs off to whole words,
        // "hello". AllowLastWordToGoOverMaxLength lets the word crossing the limit finish, "hello
        // world" at 11 characters.
        Assert.Equal(expected, GlobalFunctions.TruncateString("hello world foo", 8, options));
        // Text within the limit comes back unchanged, and null gives an empty string, whatever the
        // options.
        Assert.Equal("short", GlobalFunctions.TruncateString("short", 8, options));
        Assert.Equal("", GlobalFunctions.TruncateString(null, 8, options));
    }

    static EncryptionTelsavan FreshStore()
    {
        // A new temp DataPath per store keeps values from other tests out.
        Engine.DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Engine.Reset();
        // Seed 1 makes the draws repeat from run to run.
        UnityEngine.Random.HostSeed(1);  // the split parts are drawn at random
        return new GameObject("EncryptionTelsavan").AddComponent<EncryptionTelsavan>();
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(98765)]
    [InlineData(2, 0.3f)]  // parts that add back only up to float rounding
    public void EncryptionTelsavan_ReadsBackEachScheme(int value, float fraction = 0.5f)
    {
        var store = FreshStore();
        store.EncryptThisDataInt("HighScoreHard", value);
        store.EncryptThisDataFloat("MagnetDuration", value + fraction);
        store.EncryptThisDataIntLOWENCRYPTION("CurrentLevel", value);
        store.EncryptTheValueFloatLOWENCRYPTION("Volume", value + 0.25f);
        Assert.Equal(value, store.FetchTheValue("HighScoreHard", false));
        // The split float is compared to 2 decimal places. The low-encryption float below is
        // compared exactly, which holds for values such as 2.25 that a float represents exactly.
        Assert.Equal(value + fraction, store.FetchTheValueFloat("MagnetDuration", false), 2);
        Assert.Equal(value, store.FetchValueLowEncryption("CurrentLevel"));
        Assert.Equal(value + 0.25f, store.FetchValueFloatLowEncryption("Volume"));
    }

    [Fact]
    public void EncryptionTelsavan_SplitValueWhosePartsNoLongerAddUpReadsZero()
    {
        var store = FreshStore();
        store.EncryptThisDataInt("x9", 5000);  // digits keep their place in the key scheme, "x" becomes "8"
        // Adding 1 to one stored part means the parts no longer add up as the store expects. The
        // fetch then gives 0, not 5000 or 5001.
        PlayerPrefs.SetInt("89Br", PlayerPrefs.GetInt("89Br") + 1);
        Assert.Equal(0, store.FetchTheValue("x9", false));
    }
}
