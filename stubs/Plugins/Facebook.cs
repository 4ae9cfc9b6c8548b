// Stand-in for the Facebook SDK: init calls back, login signs in a local test account.
using System;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;

namespace Facebook
{
    public delegate void FacebookDelegate(FBResult result);
}

public class FBResult
{
}

public static class FB
{
    public static bool IsLoggedIn { get; private set; }
    public static string AccessToken { get; private set; }
    // The device's local test account: its token is made once and kept in the save folder, the same for every sign-in there.
    static string TestAccountToken()
    {
        string file = Path.Combine(Application.persistentDataPath, "facebook_test_account");
        if (!File.Exists(file)) File.WriteAllText(file, Convert.ToHexString(RandomNumberGenerator.GetBytes(32)).ToLowerInvariant());
        return File.ReadAllText(file);
    }

    static FB() { Engine.Resetting += () => { IsLoggedIn = false; AccessToken = null; }; }

    public static void Init(Action onInitComplete, Action<bool> onHideUnity, string appId)
    {
        Debug.Log("FB: initialised");
        onInitComplete();
    }

    public static void Login(string scope, Facebook.FacebookDelegate callback)
    {
        AccessToken = TestAccountToken();
        IsLoggedIn = true;
        Debug.Log("FB: logged in the local test account (scope " + scope + ")");
        callback(new FBResult());
    }
}
