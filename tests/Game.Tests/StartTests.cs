using Game.Sockets;
using UnityEngine;
using Xunit;

/// <summary>
/// The start: server discovery, version check and notice, then sign-in through
/// the publisher's SDK or the dev login panel. That panel shows only in a dev build (dev_pc,
/// dev_test), whose server addresses are fixed LAN addresses, so the tests open it as the editor does.
/// </summary>
public class StartTests
{
    const string Notice = "Canvas/BackGround/NoticeUIForm(Clone)/Notice/Close";
    const string Login = "Canvas/BackGround/LoginRegist/LoginFrame/";
    const string Regist = "Canvas/BackGround/LoginRegist/RegistFrame/";

    [Fact]
    public void FindsTheServerChecksTheVersionAndShowsTheNotice()
    {
        Play.Start();
        Play.Sees("This is the local game server stand-in.");
        Assert.Equal("http://127.0.0.1:10080/", HttpPublishClient.URL);
    }

    /// <summary>
    /// A failed request reaches HttpServerIp through EventDispatch ("ErrorWebRequest"): it shows the
    /// network error (its text comes before the language is loaded, so only the code shows) and asks
    /// again until the server answers.
    /// </summary>
    [Fact]
    public void WithoutAServerTheNetworkErrorShowsAndTheClientAsksAgain()
    {
        Play.Start();
        Play.Server.Stop();
        EngineHost.Reset();
        Scenes.Start();
        Play.Sees("(016)");
        Play.Server = new GameServer.Server();
        Play.Server.Start();
        Play.Sees("This is the local game server stand-in.", 10);
    }

    [Fact]
    public void SdkSignInGivesATokenAndStartLoadsGameStart()
    {
        Play.Start();
        Play.SignIn();
        Play.Click("Canvas/BackGround/StartGame");
        Assert.True(Play.Scene("GameStart"));
        // the load runs to its end: NewGameStart reads the tables once a process (isFirst)
        Assert.True(Play.Scene("GameNewName"));
    }

    [Fact]
    public void DevLoginChecksTheInputThenTheServer()
    {
        Play.Start("alice1:secret1");
        Play.Sees("This is the local game server stand-in.");
        Host.Open("Canvas/BackGround/LoginRegist");
        Play.Type(Login + "Account", "ab");
        Play.Type(Login + "Password", "secret1");
        Play.Click(Login + "Login");
        Play.Sees("Username and password must be 6 to 20 characters.");
        Play.Type(Login + "Account", "alice_1");
        Play.Click(Login + "Login");
        Play.Sees("Username and password may only use letters and numbers.");
        Play.Type(Login + "Account", "alice1");
        Play.Type(Login + "Password", "secretpw");
        Play.Click(Login + "Login");
        Play.Sees("The password needs at least one letter and one number.");
        Play.Type(Login + "Password", "secret2");
        Play.Click(Login + "Login");
        Play.Sees("Sign-in error.");
        Play.Type(Login + "Password", "secret1");
        Play.Click(Login + "Login");
        Assert.True(Play.Scene("GameStart"));
        // the load runs to its end: NewGameStart reads the tables once a process (isFirst)
        Assert.True(Play.Scene("GameNewName"));
    }

    [Fact]
    public void RegisterNeedsMatchingPasswordsAndAKeyAndTheServerHoldsNoKeys()
    {
        Play.Start();
        Play.Sees("This is the local game server stand-in.");
        Host.Open("Canvas/BackGround/LoginRegist");
        Play.Click("Canvas/BackGround/LoginRegist/LoginFrame/GoRegist");
        Play.Type(Regist + "Account", "bobby1");
        Play.Type(Regist + "Password", "secret1");
        Play.Type(Regist + "Confirm", "secret2");
        Play.Click(Regist + "Regist");
        Play.Sees("The two passwords don't match.");
        Play.Type(Regist + "Confirm", "secret1");
        Play.Click(Regist + "Regist");
        Play.Sees("Please enter an activation code.");
        Play.Type(Regist + "Key", "ABCD-1234");
        Play.Click(Regist + "Regist");
        Play.Sees("Platform sign-in check failed.");
        Assert.Empty(Play.Server.Accounts);
        Assert.Equal("GameLogin", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void HeartbeatRenewsTheTokenEveryFiveMinutes()
    {
        Play.Start();
        string first = Play.SignIn().token;
        EngineHost.Step((int)(300 / Time.deltaTime));
        Assert.True(Play.Until(() => Play.Player.token != first && Play.Player.token == HttpPublishClient.Token));
    }
}
