using com.dalbetra.game;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BridgeTests : GameTest
{
    [Fact]
    public void StartUp_StartsAnalyticsAndTheConfigLoad_ThenInitialisesTheJavaSide_WithTheSignatureCheckInForce()
    {
        Launch();
        Assert.Contains("[java] getInstance()", Output);
        Assert.Contains("[analytics] Start(YOUR_UMENG_APPKEY, official)", Output);
        Assert.Contains("[java] InitCarriers(", Output);
        Assert.DoesNotContain("InitChannel", Output);
        // With the served SecurityBuff, MD5MARCH stays false on both starts; that is the signature
        // check in force.
        Assert.False(Plugin_Miririo.MD5March);
        // The first start saves the config's SDK key and value and only a later start reads them,
        // so InitChannel appears only now.
        Launch();
        Assert.Contains("[java] InitChannel(sdk-key, sdk-value)", Output);
        Assert.False(Plugin_Miririo.MD5March);
    }

    [Fact]
    public void YuanPurchase_SendsTheChannelsProduct_FailsUnpaid_AndGrantsTheAvatarWhenPaid()
    {
        Launch();
        Play("right");
        Play("tap");
        // After one turn right the lemon avatar is at the front; the tap sends its channel
        // product, and the Java side leaves it unpaid.
        Assert.Contains("[java] purchaseProduct(011,PAY017,, 柠檬球, 1, True)", Output);
        Assert.Equal("失败购买柠檬球", DebugCanvas.resultstring);
        MainActivity.PayNextPurchase = true;
        Play("tap");
        Assert.Equal("成功购买柠檬球", DebugCanvas.resultstring);
        Assert.Contains("button=Select", Scene.Status());
        Assert.True(GameStateSingleton.Instance.IsAvatarBought("lemon"));
        // A string argument makes SendMessage pick the one-parameter NotPay.
        Scene.Plugin.gameObject.SendMessage("NotPay", string.Empty);
        Assert.Contains("[java] Message(支付未完成)", Output);
    }

    [Fact]
    public void GiftCodeDialog_HandsTheTypedCodeBackToExchangeString()
    {
        Launch();
        // The command fills the gift code dialog; the code comes back through ExchangeString and
        // the status then shows reward=0/100.
        Play("code GIFT100");
        Assert.Contains("[java] Exchange()", Output);
        Assert.Contains("reward=0/100", Scene.Status());
        Assert.True(Plugin_Miririo.OneExchange);
    }

    [Fact]
    public void SignIn_StoresTheIdAndStarts_SignOutResets_DiffLoginAndPayNeedLoginReachTheJavaSide()
    {
        Launch();
        Play("login 2");
        Assert.NotEmpty(Plugin_Miririo.userid);
        Assert.Equal(Plugin_Miririo.userid, PlayerPrefs.GetString("TencentUserID"));
        Assert.True(Plugin_Miririo.iswechatlogin);
        Assert.Equal("menu", SceneManager.LoadedScene);
        Play("logout");
        Assert.Equal(0, Server_Miririo.ServerProgress);
        Assert.False(Plugin_Miririo.iswechatlogin);
        Assert.Contains("TencentResult->LoginOut Successful", Output);
        // Result "5" makes the plugin call showDiffLogin on the Java side.
        Scene.Plugin.TencentResult("5");
        Assert.Contains("[java] showDiffLogin()", Output);
        Scene.Plugin.PayNeedLogin();
        Assert.True(ResultScript.splash);
        // Scene "0" is LoadLevelAsync(0) as the stub records it.
        Assert.Equal("0", SceneManager.LoadedScene);
    }

    [Fact]
    public void AdsShareMessagesAndExit_ReachTheJavaSide_AndEventsReachAnalytics()
    {
        Launch();
        var plugin = Scene.Plugin;
        plugin.show_insert();
        plugin.show_banner();
        plugin.show_push();
        plugin.show_out();
        plugin.show_video();
        plugin.UploadClick();
        plugin.SharePNG("shot.png", true);
        Plugin_Miririo.Message("hello");
        plugin.showMessageDialog();
        plugin.Exit(true);
        Plugin_Miririo.InitAd("video");
        foreach (var call in new[] { "show_insert()", "show_banner()", "show_push()", "show_out()", "show_video()", "uploadclick()",
            "SharePicture(shot.png, True)", "Message(hello)", "showMessageDialog()", "ExitGame(True)", "InitAd(video)" })
            Assert.Contains("[java] " + call, Output);
        plugin.Reshow_insert(Servers.Url + "/serverlocal/blank.png");
        // The picture comes over HTTP from the test server, so the loop must run until the request
        // has finished.
        EngineLoop.RunUntilIdle();
        Assert.NotEmpty(Scene.AnnouncementPicture.material.mainTexture.EncodeToPNG());
        plugin.ShowFailed();
        plugin.InstallAPPFinished();
        plugin.OpenAPPFinished();
        plugin.ShareResult("1");
        foreach (var label in new[] { "_Reshow_insert)", "_UploadClick)", "_ShowFailed_)", "_InstallAPPFinished_)", "_OpenAPPFinished_)" })
            Assert.Contains("[analytics] Event(AD, " + label, Output);
        Assert.Contains("[analytics] Event(Share, CANCEL)", Output);
        Plugin_Miririo.Event("Pay", "lemon", "1");
        Plugin_Miririo.StartLevel("1");
        Plugin_Miririo.FinishLevel("1");
        Plugin_Miririo.FailLevel("2");
        Plugin_Miririo.Event("Quit");
        foreach (var report in new[] { "Event(Pay, lemon=1)", "StartLevel(1)", "FinishLevel(1)", "FailLevel(2)", "Event(Quit)" })
            Assert.Contains("[analytics] " + report, Output);
    }
}
