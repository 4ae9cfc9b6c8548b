// The online part of the scenes, composed in code: in "Title" the objects that keep themselves across scenes
// (OnlineStatic with OnlineAuthenticator, MessageBoxPlayer; each new one's Awake replaces the last, as the menu's
// scene file does on every visit) and the social screens; in "Main" the post-game social buttons.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The names of a row's text children: SocialRow gives every row all six, while the
    /// leaderboard's YourScore block takes all but the first, Nickname, because the player's name
    /// has its own Username text there.
    /// </summary>
    static readonly string[] SocialRowTexts = { "Nickname", "Rank", "Score", "Level", "HighestCombo", "Cash" };

    /// <summary>
    /// The message box is built first, then OnlineStatic, then the Social canvas, whose objects are
    /// handed to OnlineStatic's fields; all three are parentless roots.
    /// </summary>
    static partial void TitleOnline()
    {
        // The message box, its tips and the animator whose states show them.
        var mb = Build.Obj("MessageBox", (Transform)null, typeof(Canvas), typeof(Animator), typeof(MessageBoxPlayer), typeof(MessageBoxClips));
        var player = mb.GetComponent<MessageBoxPlayer>();
        var clips = mb.GetComponent<MessageBoxClips>();
        // The player and the clips share one Animator, and MessageBoxClips shows or hides the box
        // and the tips from whichever state it is playing.
        player.animator = clips.animator = mb.GetComponent<Animator>();
        clips.box = Build.Obj("MessageBox1", mb);
        player.MessageBox1Label = Build.Text(clips.box, "MessageBox1Label");
        // The input box echoes its text through a child Text of the same name, and a second Text
        // child serves as the greyed placeholder.
        player.MessageBox1InputBox = SocialInput(clips.box, "MessageBox1InputBox");
        player.MessageBox1InputBoxPlaceholder = Build.Text(player.MessageBox1InputBox.gameObject, "MessageBox1InputBoxPlaceholder");
        player.MessageBox1InputBox.placeholder = player.MessageBox1InputBoxPlaceholder;
        clips.shopTip = Build.Obj("ShopTip", mb);
        clips.leaderboardTip = Build.Obj("LeaderboardTip", mb);
        // Running LateUpdate once here sets the box and both tips to match the animator's current
        // state at once, so none of them shows unless a showing state is already playing.
        clips.LateUpdate();

        // OnlineStatic and OnlineAuthenticator sit together on one root object; only OnlineStatic
        // is kept, to receive the screen objects below.
        var online = Build.Obj("OnlineStatic", (Transform)null, typeof(OnlineStatic), typeof(OnlineAuthenticator)).GetComponent<OnlineStatic>();

        // The social screens: 1 log in or register, 2 register (confirm and email), 3 choose a name for Facebook,
        // 4 the leaderboards, 5 unused by the code but switched with them. The screen clips end on their screen.
        var social = Build.Obj("Social", (Transform)null, typeof(Canvas), typeof(Animation), typeof(PlayAnimationHelper), typeof(SocialClips));
        var anim = social.GetComponent<Animation>();
        foreach (var (clip, screen) in new[] { ("SocialMenu - 2 - To Screen 2", "SocialMenu2"), ("SocialMenu - 2 to 4", "SocialMenu4"), ("SocialMenu - 1 to 3", "SocialMenu3") })
            Build.Clip(anim, clip, 0.5f, (0.5f, "ScreenTo")).eventsArray[0].stringParameter = screen;
        online.playAnimationPlayer = social.GetComponent<PlayAnimationHelper>();
        // Index i becomes SocialMenu(i + 1), so menus[0] is SocialMenu1 and menus[3] is
        // SocialMenu4, the leaderboards.
        var menus = Build.Many(5, i => Build.Obj("SocialMenu" + (i + 1), social));
        (online.SocialMenu1, online.SocialMenu2, online.SocialMenu3, online.SocialMenu4, online.SocialMenu5) = (menus[0], menus[1], menus[2], menus[3], menus[4]);
        online.Account_Username = SocialInput(menus[0], "Account_Username").gameObject;
        // Password fields pass echo false, so SocialInput gives them no child Text as their text
        // component.
        online.Account_Password = SocialInput(menus[0], "Account_Password", false).gameObject;
        online.Account_ConfirmPassword = SocialInput(menus[1], "Account_ConfirmPassword", false).gameObject;
        online.Account_Email = SocialInput(menus[1], "Account_Email").gameObject;
        // Unlike the account fields, which are stored as GameObjects, the Facebook name field is
        // stored as the InputField itself.
        online.Register_FBUsername = SocialInput(menus[2], "Register_FBUsername");

        var board = menus[3];
        online.StageSelectOnlineArea_Username = Build.Text(board, "Username").gameObject;
        online._StageSelectOnlineArea_ProfilePic = Build.Child<RawImage>(board, "ProfilePic");
        online.FriendScores_UserScoreRoot = Build.Obj("YourScore", board);
        foreach (var n in SocialRowTexts.Skip(1)) Build.Text(online.FriendScores_UserScoreRoot, n);
        online.FriendScores_TotalGlobalPlayers = Build.Text(board, "TotalGlobalPlayers");
        online.FriendScores_TotalFriends = Build.Text(board, "TotalFriends");
        online.FriendScores_TotalFacebookFriends = Build.Text(board, "TotalFacebookFriends");

        // A tab shows as white when active and grey when not.
        var tabs = Build.Obj("Tabs", board, typeof(SocialMenuButtons_LeaderboardTabs)).GetComponent<SocialMenuButtons_LeaderboardTabs>();
        (tabs.activeColour, tabs.inactiveColour) = (Color.white, Color.gray);
        tabs.LeaderboardButton = Build.Obj("LeaderboardButton", tabs.gameObject, typeof(Image));
        tabs.FriendsButton = Build.Obj("FriendsButton", tabs.gameObject, typeof(Image));
        tabs.FacebookButton = Build.Obj("FacebookButton", tabs.gameObject, typeof(Image));
        tabs.SearchButton = Build.Obj("SearchButton", tabs.gameObject, typeof(Image));
        Build.Obj("Toggle", board, typeof(SocialMenuButtons_ToggleGlobalFriends));
        tabs.LeaderboardList = Build.Obj("LeaderboardList", board);
        // Each tab's list holds its own grid, into which OnlineStatic's row prefabs go: friend
        // scores here, Facebook friends and search results below.
        online.FriendScoreGrid = Build.Child<GridLayoutGroup>(tabs.LeaderboardList, "FriendScoreGrid");
        tabs.FacebookList = Build.Obj("FacebookList", board);
        tabs.FacebookNotice = Build.Obj("FacebookNotice", tabs.FacebookList);
        online.FacebookGrid = Build.Child<GridLayoutGroup>(tabs.FacebookList, "FacebookGrid");
        tabs.SearchList = Build.Obj("SearchList", board);
        online.SearchUser_SearchBox = SocialInput(tabs.SearchList, "SearchUser_SearchBox");
        // The search runs on every edit of the box, with the box's new text as its argument.
        online.SearchUser_SearchBox.onValueChanged.AddListener(online.SocialMenu5_Search);
        online.SearchUserGrid = Build.Child<GridLayoutGroup>(tabs.SearchList, "SearchUserGrid");
        // Of the three lists, only LeaderboardList starts visible.
        tabs.FacebookList.SetActive(false);
        tabs.SearchList.SetActive(false);

        // A leaderboard row gets no button type, so it has no ADD button; search and Facebook rows
        // get their button component and an ADD button.
        online.FriendScores_UserPrefab = SocialRow("LeaderboardRow", null);
        online.SearchUser_UserPrefab = SocialRow("SearchRow", typeof(SocialMenuButtons_Search));
        online.FacebookFriends_UserPrefab = SocialRow("FacebookFriendRow", typeof(SocialMenuButtons_FacebookFriends));
        // All five screens are switched off and then SocialMenu1, log in, is switched back on, so
        // that screen is the starting view until a clip's ScreenTo changes it.
        foreach (var m in menus) m.SetActive(false);
        menus[0].SetActive(true);
    }

    static partial void MainOnline()
    {
        // The post-game screen's upload and screenshot buttons, and its remove-ads button's handler.
        var parent = PostGameScreen != null ? PostGameScreen.gameObject : null;
        // The buttons go under the stats screen that PostGame sets up, because MainScene runs
        // PostGame before this; with no stats screen they become a root object.
        var buttons = Build.Obj("SocialButtons", parent, typeof(SocialMenuButtons_Ingame)).GetComponent<SocialMenuButtons_Ingame>();
        buttons.UploadScoreButtonToDisable = SocialButton(buttons.gameObject, "UploadScore", "UPLOAD SCORE", buttons.PostScore);
        buttons.ScreenshotButtonToDisable = SocialButton(buttons.gameObject, "Screenshot", "SHARE SCREENSHOT", buttons.PostScreenshot);
        // The screenshot button's Image is also the extra object the component disables.
        buttons.otherObjectsToDisable = buttons.ScreenshotButtonToDisable.GetComponent<Image>();
        var removeAds = PostGameScreen != null ? PostGameScreen.removeAdsButton : null;
        // PostGame makes the remove-ads button with no click handler, so its only handler is the
        // one added here.
        if (removeAds != null) removeAds.GetComponent<Button>().onClick.AddListener(buttons.RemoveAds);
    }

    /// <summary>
    /// Makes an InputField child named name; with echo on, a Text child of the same name becomes
    /// the field's text component, and with echo off the field gets no text component.
    /// </summary>
    static InputField SocialInput(GameObject parent, string name, bool echo = true)
    {
        var f = Build.Child<InputField>(parent, name);
        if (echo) f.textComponent = Build.Text(f.gameObject, name);
        return f;
    }

    static GameObject SocialButton(GameObject parent, string name, string label, Action click)
    {
        var b = Build.Obj(name, parent, typeof(Image), typeof(Button));
        Build.Text(b, "Label", label);
        // The lambda wraps the Action, because onClick takes a UnityAction, not an Action.
        b.GetComponent<Button>().onClick.AddListener(() => click());
        return b;
    }

    /// A leaderboard, search or Facebook friend row, as the code fills it in.
    static GameObject SocialRow(string name, Type button)
    {
        // Every row prefab has an Image and a JsonComponent; the optional button type decides both
        // the extra component and whether an ADD button is added.
        var row = Build.Prefab(name, typeof(Image), typeof(JsonComponent));
        if (button != null) row.AddComponent(button);
        foreach (var n in SocialRowTexts) Build.Text(row, n);
        // The marker for rows that come from Facebook starts hidden.
        Build.Obj("FromFacebookSprite", row, typeof(Image)).SetActive(false);
        if (button != null) Build.Text(Build.Obj("Add Button", row, typeof(Image), typeof(Button)), "Label", "ADD");
        // The picture nests as Profile Pic, then Panel, then a RawImage named Profile Pic.
        Build.Child<RawImage>(Build.Obj("Panel", Build.Obj("Profile Pic", row)), "Profile Pic");
        return row;
    }
}

/// What the social screen clips do in the scene file: each ends with one social screen in view.
public class SocialClips : MonoBehaviour
{
    /// <summary>
    /// Only direct children whose names start with SocialMenu are touched, and just the one named
    /// screen stays active; other children keep their state, and a name that matches none turns
    /// every screen off.
    /// </summary>
    void ScreenTo(string screen)
    {
        foreach (Transform t in transform) if (t.name.StartsWith("SocialMenu")) t.gameObject.SetActive(t.name == screen);
    }
}

/// What the message box animator's clips do in the scene file: the box, or a tip, is up while its showing state plays.
public class MessageBoxClips : MonoBehaviour
{
    /// <summary>
    /// The box is up while any one of these four states plays on layer 0.
    /// </summary>
    static readonly string[] boxStates = { "MessageBox1 - Show BG", "MessageBox1 - ShowBox", "MessageBox1 - Show OK", "MessageBox1 - ShowCancelOK" };
    public Animator animator;
    public GameObject box, shopTip, leaderboardTip;

    /// <summary>
    /// Public so that TitleOnline can run it once at build time; after that it runs every frame.
    /// </summary>
    public void LateUpdate()
    {
        var state = animator.GetCurrentAnimatorStateInfo(0);
        box.SetActive(boxStates.Any(state.IsName));
        shopTip.SetActive(state.IsName("Tutorial - ShowShopTip"));
        leaderboardTip.SetActive(state.IsName("Tutorial - ShowLeaderboardTip"));
    }
}
