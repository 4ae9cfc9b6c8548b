// Stand-in for the Facebook SDK: init calls back, login signs in a local test account.
using System;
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
    // The local test account's token, the same for every sign-in of this program.
    static readonly string testAccountToken = Convert.ToHexString(RandomNumberGenerator.GetBytes(32)).ToLowerInvariant();

    static FB() { Engine.Resetting += () => { IsLoggedIn = false; AccessToken = null; }; }

    public static void Init(Action onInitComplete, Action<bool> onHideUnity, string appId)
    {
        Debug.Log("FB: initialised");
        onInitComplete();
    }

    public static void Login(string scope, Facebook.FacebookDelegate callback)
    {
        AccessToken = testAccountToken;
        IsLoggedIn = true;
        Debug.Log("FB: logged in the local test account (scope " + scope + ")");
        callback(new FBResult());
    }
}
