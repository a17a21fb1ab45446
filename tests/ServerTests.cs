using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class ServerTests : GameTest
{
    [Fact]
    public void ConfigLoad_PutsEveryFilesValuesIntoPlayerPrefsAndStatics_AndSavesThePictures()
    {
        Launch();
        Assert.Equal("1", PlayerPrefs.GetString("UpdateCode"));
        Assert.Equal("ballgame", PlayerPrefs.GetString("GameAccessNameBuff"));
        Assert.Equal("10001", Server_Miririo.GameAccessID);
        Assert.Equal("not-the-app-signature", PlayerPrefs.GetString("SecurityBuff"));
        Assert.Equal("sdk-value", Server_Miririo.SDKValue);
        Assert.Equal("PAY024", PlayerPrefs.GetString("PID24paycode"));
        Assert.Equal("6.0", PlayerPrefs.GetString("PID24pricefloat"));
        Assert.Equal("1", PlayerPrefs.GetString("officialWechatShareSwitch"));
        Assert.Equal("37", PlayerPrefs.GetString("Max"));
        Assert.Equal("1", PlayerPrefs.GetString("GameStartInter"));
        // Each of the three pictures was downloaded and saved; its file must match the served
        // blank.png byte for byte.
        foreach (var picture in new[] { "Announcement", "BackGround", "UpdatePNG" })
            Assert.Equal(File.ReadAllBytes(Path.Combine(System.AppContext.BaseDirectory, "serverlocal/blank.png")), File.ReadAllBytes(PlayerPrefs.GetString("LoadPNG" + picture)));
        Assert.True(Server_Miririo.isOnlineTime);
        Assert.True(Server_Miririo.istoday);
        Assert.Equal(160, Server_Miririo.ServerProgress);
    }

    [Fact]
    public void ConfigServerThatDoesNotAnswer_IsReportedAsALoadFailure()
    {
        // Port 0 lets the system pick a free port; stopping the listener leaves that port closed,
        // so the config request is refused.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int closedPort = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Launch(scene => scene.Server.serverlocal = "http://127.0.0.1:" + closedPort);
        Assert.False(Server_Miririo.IsOnline);
        Assert.True(Server_Miririo.LoadFailed);
        Assert.Equal(1, Server_Miririo.LoadFailedNumber);
        Assert.Equal("1:Never Load Data,Load Failed", Server_Miririo.LoadFailedWord);
        Assert.Contains("[IsReloadNeed:Failed]1:http://127.0.0.1:" + closedPort + "/GameDataLoad.json error", Output);
        // The failure is reported rather than thrown, so no exception text reaches the console.
        Assert.DoesNotContain("Exception", Output);
    }

    [Fact]
    public void GiftCodes_RewardACoinCodeOnce_AndFailUsedOrUnknownCodesOrAFailedRequest()
    {
        Launch();
        Scene.Plugin.ExchangeString("GIFT100");
        EngineLoop.RunUntilIdle();
        Assert.True(Plugin_Miririo.OneExchange);
        // Cleared so that each failing case below must leave it false.
        Plugin_Miririo.OneExchange = false;
        // A path the server lacks, a code already used and an unknown code must each fail.
        foreach (var (path, code) in new[] { ("/nowhere", "GIFT100"), ("/exchange", "GIFT100"), ("/exchange", "NOSUCHCODE") })
        {
            Scene.Server.exchange = Servers.Url + path;
            // Reset each round so that only this request can set it.
            Plugin_Miririo.OnceFailed = false;
            Scene.Plugin.ExchangeString(code);
            EngineLoop.RunUntilIdle();
            Assert.True(Plugin_Miririo.OnceFailed);
            Assert.False(Plugin_Miririo.OneExchange);
        }
        Scene.Server.StartCoroutine(Scene.Server.Gift_GetPid("TOOLBOX"));
        EngineLoop.RunUntilIdle();
        Assert.Equal("1", Server_Miririo.reward_type);
        Assert.Equal("3", Server_Miririo.reward_num);
    }

    [Fact]
    public void ScoreOverHttp_SetsRankAndPercent_ShowsThem_AndRanksALowerSecondPlayerBelow()
    {
        Launch();
        Scene.Server.UploadSorce(500);
        EngineLoop.RunUntilIdle();
        Assert.Equal("0", Server_Miririo.Ret);
        Assert.Equal("1", Scene.Rank.text);
        Assert.Equal("100%", Scene.Percent.text);
        // A new user id makes the next upload come from a second player.
        PlayerPrefs.SetString("TencentUserID", "second-player");
        Scene.Server.UploadSorce(300);
        EngineLoop.RunUntilIdle();
        Assert.Equal(2, Server_Miririo.Rank);
        // The lower of the two scores ranks 2 and gets a Parcent of 0.
        Assert.Equal(0, Server_Miririo.Parcent);
    }

    [Fact]
    public void ScoreOverTheSocket_ComesBackThroughReceiveHandler()
    {
        Launch();
        Scene.Server.UploadSorceToServer(700);
        EngineLoop.RunUntilIdle();
        Assert.Contains("percent->100 rank->1", Output);
    }
}
