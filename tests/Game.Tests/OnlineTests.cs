// The online jobs (J17-J25) as a player reaches them from the menu, against the game server stand-in on 127.0.0.1.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using Newtonsoft.Json.Bson;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class OnlineTests : IDisposable
{
    /// <summary>
    /// Started by Serve only in the tests that need a server and stopped in Dispose. It stays null
    /// in tests that never call Serve (J24, J25), which is why Dispose uses ?.
    /// </summary>
    GameServer.GameServer server;

    /// <summary>
    /// xUnit makes a new instance for each test and disposes it afterwards. Each test that starts a
    /// server therefore also stops it and leaves GAME_SERVER cleared, so a later test's Boot is not
    /// pointed at a server that is gone.
    /// </summary>
    public void Dispose()
    {
        server?.Stop();
        Environment.SetEnvironmentVariable("GAME_SERVER", null);
    }

    /// <summary>
    /// Port 0 lets the server take any free port, so tests never clash over a fixed one.
    /// GAME_SERVER is set to its BaseUrl before any Harness.Boot, since the game booted afterwards
    /// is expected to reach this server.
    /// </summary>
    void Serve()
    {
        server = GameServer.GameServer.Start(0);
        Environment.SetEnvironmentVariable("GAME_SERVER", server.BaseUrl);
    }

    static void Register(string name, string email = null)
    {
        Harness.Do("type Account_Username " + name, "type Account_Password secret1", "call OnlineStatic.SocialMenu1_Screen1_Validate", "wait 0.6",
            "type Account_ConfirmPassword secret1", "type Account_Email " + (email ?? name + "@mail.example"), "call OnlineStatic.SocialMenu1_Screen1_RegisterAccount");
    }

    /// <summary>
    /// Closes the one-button message box; many steps leave one open, and the next typed field or
    /// call would otherwise sit behind it.
    /// </summary>
    static void Ok() { Harness.Do("call MessageBoxPlayer.Run_MessageBox1OKButton"); }

    /// Connects with Facebook (the stand-in's account) and, the first time, registers the chosen name.
    static void Facebook(string name = null)
    {
        Harness.Do("call OnlineAuthenticator.Run_ConnectToFacebook", "wait 0.5");
        // On a first connection the game raises the "Please choose a new username." box (J19),
        // which Ok closes before the name is typed. Passing null covers an account already
        // registered, where connecting alone signs in.
        if (name != null) { Ok(); Harness.Do("type Register_FBUsername " + name, "call OnlineAuthenticator.Run_RegisterWithFacebook", "wait 0.5"); }
    }

    /// Another player who signed in with Facebook on another device.
    void OtherFacebookPlayer(string name)
    {
        // Signs in a second account straight over HTTP rather than through the game, so the server
        // holds another player without a second booted game.
        var body = new MemoryStream();
        // The body is the BSON encoding of the JObject, written inside the using so the writer is
        // finished before ToArray reads the bytes. The token is built from the name, so each name
        // gives its own Facebook account, and desiredUsername becomes its username.
        using (var w = new BsonDataWriter(body)) new JObject { ["token"] = "other-device-" + name, ["desiredUsername"] = name, ["needLongLivedAccessToken"] = false }.WriteTo(w);
        // .Result blocks until the reply arrives, and EnsureSuccessStatusCode throws on a
        // non-success status, failing the test here rather than later at a missing nickname.
        new HttpClient().PostAsync(server.BaseUrl + "/api/me/FbLogin", new ByteArrayContent(body.ToArray())).Result.EnsureSuccessStatusCode();
    }

    /// <summary>
    /// Counts screen lines equal to the text after trimming. Unlike Contains, "Nickname: bobby" is
    /// not matched by a longer nickname that starts the same way, so the number of rows (0 or 1)
    /// can be asserted.
    /// </summary>
    static int Count(string text) { return Harness.Screen().Split('\n').Count(l => l.Trim() == text); }

    [Fact]
    public void J17_Register()
    {
        Serve();
        Harness.Boot();
        // Validate with both fields still empty must refuse.
        Harness.Do("call OnlineStatic.SocialMenu1_Screen1_Validate");
        Assert.Contains("MessageBox1Label: You must enter both a desired username and password first.", Harness.Screen());
        Ok();
        // "abc" has 3 characters, under the 5-character minimum.
        Harness.Do("type Account_Username abc", "type Account_Password secret1", "call OnlineStatic.SocialMenu1_Screen1_Validate");
        Assert.Contains("MessageBox1Label: Both your username and password must be at least 5 characters long.", Harness.Screen());
        Ok();
        Register("alice");
        var screen = Harness.Screen();
        Assert.Contains("MessageBox1Label: Registered. You can now post scores. Happy bucking!", screen);
        Assert.Contains("[Social] SocialMenu4", screen);
        Assert.Contains("Username: alice", screen);
        Assert.Contains("Nickname: alice", screen);

        Harness.Boot();  // another device: the name is taken
        // A different email confines the clash to the username alone; the refusal leaves the
        // player on SocialMenu2.
        Register("alice", "other@mail.example");
        Assert.Contains("MessageBox1Label: The username and/or email address is not available.", Harness.Screen());
        Assert.Contains("[Social] SocialMenu2", Harness.Screen());
    }

    [Fact]
    public void J18_LogIn()
    {
        Serve();
        Harness.Boot();
        Register("alice");
        // A fresh boot without the save dir has no session, so login starts from SocialMenu1.
        Harness.Boot();
        Harness.Do("type Account_Username alice", "type Account_Password wrong1", "call OnlineStatic.SocialMenu1_Screen1_Login");
        Assert.Contains("MessageBox1Label: Your username or password is incorrect.", Harness.Screen());
        Ok();
        Harness.Do("type Account_Password secret1", "call OnlineStatic.SocialMenu1_Screen1_Login");
        Assert.Contains("MessageBox1Label: Successfully logged in.", Harness.Screen());
        Assert.Contains("[Social] SocialMenu4", Harness.Screen());
        Assert.Contains("Nickname: alice", Harness.Screen());

        // With the server stopped and GAME_SERVER cleared, the next boot has no reachable server.
        // The same correct password now gets the connection error, and the player stays on
        // SocialMenu1.
        server.Stop();
        Environment.SetEnvironmentVariable("GAME_SERVER", null);
        Harness.Boot();
        Harness.Do("type Account_Username alice", "type Account_Password secret1", "call OnlineStatic.SocialMenu1_Screen1_Login");
        Assert.Contains("MessageBox1Label: Unable to connect. Please ensure you are connected to the internet.", Harness.Screen());
        Assert.Contains("[Social] SocialMenu1", Harness.Screen());
    }

    [Fact]
    public void J19_Facebook()
    {
        Serve();
        // Boot returns the save directory. Passing it back to Boot restarts the game on the same
        // save, while Boot() with no argument acts as another device.
        string dir = Harness.Boot();
        Harness.Do("call OnlineAuthenticator.Run_ConnectToFacebook", "wait 0.5");
        Assert.Contains("MessageBox1Label: Please choose a new username.", Harness.Screen());
        Assert.Contains("[Social] SocialMenu3", Harness.Screen());
        Ok();
        Harness.Do("type Register_FBUsername goatfan", "call OnlineAuthenticator.Run_RegisterWithFacebook", "wait 0.5");
        Assert.Contains("MessageBox1Label: Successfully logged in.", Harness.Screen());
        Assert.Contains("Username: goatfan", Harness.Screen());

        Harness.Boot(dir);  // the saved sign-in, and its permissions checked
        // The saved sign-in is checked after start-up; 1.5 s gives that check time before the
        // screen is read, and BoxDown confirms it raised no message box.
        Harness.Do("wait 1.5");
        Assert.Contains("[Social] SocialMenu4", Harness.Screen());
        Assert.True(BoxDown());
        // Logging out returns to SocialMenu1. Connecting again with the same Facebook account then
        // signs straight in as goatfan with no username prompt, because that account is already
        // registered.
        Harness.Do("call OnlineAuthenticator.Run_LogutWithFacebook");
        Assert.Contains("[Social] SocialMenu1", Harness.Screen());
        Facebook();
        Assert.Contains("MessageBox1Label: Successfully logged in.", Harness.Screen());
        Assert.Contains("Username: goatfan", Harness.Screen());

        Harness.Boot();  // another device, another Facebook account
        Harness.Do("call OnlineAuthenticator.Run_ConnectToFacebook", "wait 0.5");
        Assert.Contains("MessageBox1Label: Please choose a new username.", Harness.Screen());
    }

    [Fact]
    public void Facebook_PermissionRefusedLogsOut()
    {
        Serve();
        string dir = Harness.Boot();
        Facebook("goatfan");
        server.Stop();
        Serve();  // a server that no longer knows the saved Facebook token
        Harness.Boot(dir);
        // The saved sign-in is checked at start-up; when the new server refuses it, the game logs
        // the player out instead of opening SocialMenu4.
        Harness.Do("wait 1.5");
        Assert.Contains("You have been logged out.", Harness.Screen());
        Assert.Contains("[Social] SocialMenu1", Harness.Screen());
    }

    [Fact]
    public void Facebook_EmailAlreadyRegistered()
    {
        Serve();
        string dir = Harness.Boot();
        // This first connection stores the device's Facebook account in "facebook_test_account"
        // under the save dir and stops at the username prompt, unregistered.
        Harness.Do("call OnlineAuthenticator.Run_ConnectToFacebook", "wait 0.5");
        Harness.Boot();  // another device: a player registers the email of that Facebook account
        // FacebookEmailOf gives the email the server holds for that account, so a player on
        // another device takes it by plain registration before the Facebook player registers.
        Register("alice", server.FacebookEmailOf(File.ReadAllText(Path.Combine(dir, "facebook_test_account"))));
        Harness.Boot(dir);
        Harness.Do("call OnlineAuthenticator.Run_ConnectToFacebook", "wait 0.5");
        Assert.Contains("MessageBox1Label: An account with your facebook email address already exists.", Harness.Screen());
        // After Ok the box must be gone, with no second box behind it.
        Ok();
        Assert.True(BoxDown());
    }

    [Fact]
    public void J20_Leaderboards()
    {
        Serve();
        // Created before this game boots, so the second account exists when the leaderboards load.
        OtherFacebookPlayer("fbfriend");
        Harness.Boot();
        Facebook("goatfan");
        // Harness.Live gives the live tabs component, whose list objects are checked directly to
        // see which one is active.
        var tabs = Harness.Live<SocialMenuButtons_LeaderboardTabs>();
        Harness.Do("call SocialMenuButtons_LeaderboardTabs.FriendsButtonClick");
        // The friends tab starts with only the signed-in player; the other Facebook player is not
        // a friend yet.
        Assert.Equal(1, Count("Nickname: goatfan"));
        Assert.Equal(0, Count("Nickname: fbfriend"));
        // After two toggles the list holds the other player once, and the global total counts both
        // accounts.
        Harness.Do("call SocialMenuButtons_ToggleGlobalFriends.Toggle", "call SocialMenuButtons_ToggleGlobalFriends.Toggle");
        Assert.Equal(1, Count("Nickname: fbfriend"));
        Assert.Contains("TotalGlobalPlayers: 2", Harness.Screen());
        Harness.Do("call SocialMenuButtons_LeaderboardTabs.FacebookButtonClick");
        Assert.Equal(1, Count("Nickname: fbfriend"));
        // The Facebook tab is shown by activating its own list and hiding the leaderboard list.
        Assert.True(tabs.FacebookList.activeSelf && !tabs.LeaderboardList.activeSelf);
        Harness.Do("call SocialMenuButtons_LeaderboardTabs.LeaderboardButtonClick");
        Assert.Equal(1, Count("Nickname: fbfriend"));
        Assert.Equal(1, Count("Nickname: goatfan"));
        Harness.Do("call SocialMenuButtons_LeaderboardTabs.SearchButtonClick");
        // Search likewise swaps in its own list in place of the leaderboard list.
        Assert.True(tabs.SearchList.activeSelf && !tabs.LeaderboardList.activeSelf);
    }

    [Fact]
    public void J21_SearchAndAddFriends()
    {
        Serve();
        // Four accounts take part: one signed in over HTTP, two registered on separate fresh
        // boots, and the Facebook player signed in last.
        OtherFacebookPlayer("fbfriend");
        Harness.Boot();
        Register("bobby");
        Harness.Boot();
        Register("alice");
        Harness.Boot();
        Facebook("goatfan");
        // The search is sent after a delay, so 2.1 s is waited. "bob" matches only bobby, whose
        // row carries the one ADD button.
        Harness.Do("call SocialMenuButtons_LeaderboardTabs.SearchButtonClick", "type SearchUser_SearchBox bob", "wait 2.1");
        Assert.Equal((1, 1), (Count("Nickname: bobby"), Count("Label: ADD")));
        // Adding the friend removes the row's ADD label.
        Harness.Do("call SocialMenuButtons_Search.AddFriend");
        Assert.Equal(0, Count("Label: ADD"));
        // A new query typed while the last one's wait runs is sent when the wait ends.
        Harness.Do("wait 0.4", "type SearchUser_SearchBox ali", "wait 1.6");
        Assert.Equal((1, 0), (Count("Nickname: alice"), Count("Nickname: bobby")));
        // The Facebook tab lists the other Facebook player with an ADD button until
        // AddFacebookFriend is called.
        Harness.Do("call SocialMenuButtons_LeaderboardTabs.FacebookButtonClick");
        Assert.Equal((1, 1), (Count("Nickname: fbfriend"), Count("Label: ADD")));
        Harness.Do("call SocialMenuButtons_FacebookFriends.AddFacebookFriend");
        Assert.Equal(0, Count("Label: ADD"));
        Harness.Do("call SocialMenuButtons_LeaderboardTabs.FriendsButtonClick");
        // After both adds, TotalFriends reads 3, and each added player is listed once on the
        // friends tab.
        Assert.Contains("TotalFriends: 3", Harness.Screen());
        Assert.Equal(1, Count("Nickname: bobby"));
        Assert.Equal(1, Count("Nickname: fbfriend"));
    }

    /// <summary>
    /// Read by reflection from a private static field of PostGameStatsScreen, so the tests use the
    /// same PlayerPrefs key as the game; GetValue takes null because the field is static.
    /// </summary>
    static readonly string UnsentKey = (string)typeof(PostGameStatsScreen).GetField("HighedUpTyme", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);

    /// A registered player whose run's new high score, marked unsent as the run does before posting, was never sent
    /// (no connection then); the next start of the game sends it at the menu.
    static void UnsentBestSentAtNextMenu(string name, int best)
    {
        string dir = Harness.Boot();
        // Registering first gives the restarted game a signed-in player to send the score for.
        Register(name);
        Ok();
        // The score goes in through the game's own split storage under "HighScoreHard", the same
        // key FetchTheValue reads in J22_ScoresOnline.
        EncryptionTelsavan._thisEncryption.EncryptThisDataInt("HighScoreHard", best);
        // 4096 is the value this key holds before the restart; J22 expects 2048 once the restarted
        // game has sent the score.
        PlayerPrefs.SetInt(UnsentKey, 4096);
        // Save writes the prefs out before Boot(dir) restarts the game on this save.
        PlayerPrefs.Save();
        Harness.Boot(dir);
    }

    [Fact]
    public void J22_UnsentHighScoreIsSentAtTheNextMenu()
    {
        Serve();
        UnsentBestSentAtNextMenu("alice", 987);
        // The key has gone from 4096 to 2048 and the leaderboard shows 987, with no score posted
        // by hand.
        Assert.Equal(2048, PlayerPrefs.GetInt(UnsentKey));
        Harness.Do("call SocialMenuButtons_LeaderboardTabs.LeaderboardButtonClick");
        Assert.Contains("Score: 987", Harness.Screen());
    }

    /// A run of "Main" from the menu that a crate hit ends, up to the post-game screen.
    static void RunToPostGame()
    {
        Harness.PlayHard();
        // 4.5 s after GameOver is the wait allowed for the post-game screen to come up.
        Harness.Do("call CarHandler.GameOver", "wait 4.5");
    }

    [Fact]
    public void J22_ScoresOnline()
    {
        Serve();
        // bobby's stored best is 1, so any real run by alice beats it. The assertion best > 1
        // checks that before GlobalPosition 1 is read.
        UnsentBestSentAtNextMenu("bobby", 1);
        Harness.Boot();
        Harness.Do("slide Tutorial 0");
        Register("alice");
        Ok();
        RunToPostGame();
        int best = EncryptionTelsavan._thisEncryption.FetchTheValue("HighScoreHard", false);
        Assert.True(best > 1);
        Assert.Contains("GlobalPosition: 1", Harness.Screen());  // the new best tops bobby's
        Assert.Equal(2048, PlayerPrefs.GetInt(UnsentKey));  // the new high score went up by itself
        // Posting by hand after the automatic send still sets postedScore on the live
        // SocialMenuButtons_Ingame.
        Harness.Do("call SocialMenuButtons_Ingame.PostScore");
        Assert.True(Harness.Live<SocialMenuButtons_Ingame>().postedScore);
        Harness.Do("call PostGameStatsScreen.Leaderboard", "wait 1.5");
        Assert.Contains("[Social] SocialMenu4", Harness.Screen());
        // "N0" prints the score with group separators and no decimals, e.g. 12345 gives "12,345"
        // in a culture using commas.
        Assert.Contains("Score: " + best.ToString("N0"), Harness.Screen());
    }

    [Fact]
    public void J23_Screenshot()
    {
        Serve();
        Harness.Boot();
        Harness.Do("slide Tutorial 0");
        Facebook("goatfan");
        RunToPostGame();
        // The 0.2 s wait lets the message prompt open before the screen is read.
        Harness.Do("call SocialMenuButtons_Ingame.PostScreenshot", "wait 0.2");
        Assert.Contains("MessageBox1Label: (Optional) Enter a message for facebook.", Harness.Screen());
        // The second OK button of the input box sends the message. Single throws unless the server
        // holds exactly one photo, and that photo must carry the typed text.
        Harness.Do("type MessageBox1InputBox My best run", "call MessageBoxPlayer.Run_MessageBox1OKButton2", "wait 1");
        Assert.Contains("MessageBox1Label: Screenshot uploaded.", Harness.Screen());
        Assert.Equal("My best run", server.Photos.Single().Message);
    }

    /// <summary>
    /// A "[MessageBox] " line with nothing after it means no box is up. The added newline lets that
    /// line match even when it is the last line of the screen.
    /// </summary>
    static bool BoxDown() { return (Harness.Screen() + "\n").Contains("[MessageBox] \n"); }

    /// The ninth run in a row since the last tip (the post-game screen counts them).
    static void NinthRun()
    {
        PlayerPrefs.SetInt("TutorialTipCounter", 8);
        // The post-game screen counts this run as the ninth, which brings up a tip and resets the
        // counter to 0 (checked in J37).
        RunToPostGame();
    }

    [Fact]
    public void J25_MessageBox()
    {
        // No server is started; none of these boxes or tips needs one.
        Harness.Boot();
        // Validate with empty fields raises MessageBox1 here too.
        Harness.Do("slide Tutorial 0", "call OnlineStatic.SocialMenu1_Screen1_Validate");
        Assert.Contains("[MessageBox] MessageBox1", Harness.Screen());
        Ok();
        Assert.True(BoxDown());

        NinthRun();
        Assert.Contains("[MessageBox] ShopTip", Harness.Screen());
        // Cancelling the tip must leave no box behind.
        Harness.Do("call MessageBoxPlayer.Run_TutorialCancelButton");
        Assert.True(BoxDown());
        // PostScreenshot raises MessageBox1 even without a Facebook sign-in or a server, and its
        // cancel button closes it.
        Harness.Do("call SocialMenuButtons_Ingame.PostScreenshot", "wait 0.2");
        Assert.Contains("[MessageBox] MessageBox1", Harness.Screen());
        Harness.Do("call MessageBoxPlayer.Run_MessageBox1CancelButton");
        Assert.True(BoxDown());
        // GoToShop loads Title and sets TutorialShopSeen to -1.
        Harness.Do("call MessageBoxPlayer.GoToShop", "wait 1");
        Assert.Equal(("Title", -1), (Application.loadedLevelName, PlayerPrefs.GetInt("TutorialShopSeen")));

        // With the shop tip already marked seen, the next ninth run shows the leaderboard tip
        // instead.
        NinthRun();
        Assert.Contains("[MessageBox] LeaderboardTip", Harness.Screen());
        Harness.Do("call MessageBoxPlayer.Run_TutorialOkButton");
        Assert.True(BoxDown());
        // After OK the box reads as down, yet animator layer 2 is still in the leaderboard tip
        // state.
        Assert.True(MessageBoxPlayer.instance.animator.GetCurrentAnimatorStateInfo(2).IsName("Tutorial - ShowLeaderboardTip 0"));
        Harness.Do("call MessageBoxPlayer.GoToLeaderboard", "wait 1");
        Assert.Equal(("Title", -1), (Application.loadedLevelName, PlayerPrefs.GetInt("TutorialLeaderboardSeen")));
    }

    [Fact]
    public void J24_Links()
    {
        Harness.Boot();
        // Both links go through OpenURL, which shows up as "[OpenURL]" lines in Harness.Log.
        Harness.Do("call OnlineStatic.Credits_GoToWebsite", "call LoadTransition.GoToContactPage");
        Assert.Contains("[OpenURL] http://www.studio-site.example", Harness.Log.ToString());
        Assert.Contains("[OpenURL] http://gamesite.example/contact", Harness.Log.ToString());
    }
}
