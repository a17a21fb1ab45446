using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CarouselTests : GameTest
{
    [Fact]
    public void OnLoad_UnownedAvatarsTurnGrey_OwnedStayColoured_CurrentCarriesTheSelector()
    {
        Launch();
        GameStateSingleton.Instance.BuyAvatar("sun");
        // Relaunching makes the colours come from the saved purchases on load rather than from the
        // purchase itself.
        Launch();
        Assert.Same(Scene.Grayscale, ShaderOf("fox"));
        Assert.Same(Scene.Colored, ShaderOf("sun"));
        // Chicken starts as the current avatar, so the selector sits under it.
        Assert.Same(Avatar("chicken"), Scene.Selector.transform.parent);
    }

    [Fact]
    public void TurningTheRing_BringsAnotherAvatarToTheFront()
    {
        Launch();
        Play("left");
        Assert.StartsWith("front=sun name=太 阳 price=￥1.00 button=Buy", Scene.Status());
        Assert.True(Avatar("sun").localScale.x > 1.5f);
        // Two pieces means the sun's sound played exactly once.
        Assert.Equal(2, Output.Split("[sound] sun").Length);
        Play("right");
        Assert.StartsWith("front=chicken name=帅 鸡 球 price=￥1.00 button=Select", Scene.Status());
    }

    [Fact]
    public void CoinAvatar_IsBoughtWithEnoughCoins_AndStaysOwnedAfterARestart()
    {
        Launch();
        TurnTo("ladybug");
        Play("tap");
        // The coins go from 300 to 200, so the ladybug costs 100.
        Assert.Contains("button=Select coins=200", Scene.Status());
        Assert.Same(Scene.Colored, ShaderOf("ladybug"));
        Launch();
        Assert.True(GameStateSingleton.Instance.IsAvatarBought("ladybug"));
        Assert.Same(Scene.Colored, ShaderOf("ladybug"));
    }

    [Fact]
    public void ShortCoins_AndAnUnpaidYuanPurchase_BuyNothing()
    {
        Launch();
        TurnTo("fox");
        Play("tap");
        // 300 coins fall short for the fox, so nothing changes and the Java side shows the
        // message.
        Assert.Contains("button=Buy coins=300", Scene.Status());
        Assert.Contains("[java] Message(金币不足)", Output);
        Play("right");
        Play("tap");
        Assert.Contains("[java] purchaseProduct(", Output);
        Assert.Contains("front=tomato name=番 茄 球 price=￥1.00 button=Buy", Scene.Status());
        Assert.False(GameStateSingleton.Instance.IsAvatarBought("tomato"));
    }

    [Fact]
    public void TappingTheOwnedFrontAvatar_PlaysIt()
    {
        Launch();
        TurnTo("ladybug");
        Play("tap");
        // The first tap buys the avatar and the second plays it, now that it is owned.
        Play("tap");
        Assert.Equal("ladybug", GameStateSingleton.Instance.GetCurrentAvatar());
        Assert.Same(Avatar("ladybug"), Scene.Selector.transform.parent);
        // Quaternion y = sin(angle/2) above 0.99 means a turn about y within about 16 degrees of
        // 180.
        Assert.True(Math.Abs(Avatar("ladybug").rotation.y) > 0.99f);
        Assert.Contains("button=- ", Scene.Status());
        Assert.Contains("[animator] Roseta Play", Output);
        Assert.Contains("[sound] select", Output);
        Assert.Equal("gameplay", SceneManager.LoadedScene);
    }

    [Fact]
    public void Back_SoundsPlay_AndLoadsGameplayOnceTheVignetteHasZoomed()
    {
        Launch();
        Play("back");
        Assert.Contains("[sound] play", Output);
        Assert.True(Scene.Carousel.LoaderVigniete.localScale.x >= 1.9f);
        Assert.Equal("gameplay", SceneManager.LoadedScene);
    }

    [Fact]
    public void BuyByName_AndRestoreAll_RecolourAndSwitchButtonsAsDocumented()
    {
        Launch();
        Play("left");
        Scene.Carousel.Buy("fox");
        // Buying by name colours the front avatar, here the sun, and leaves the named fox grey;
        // the button stays Buy.
        Assert.Same(Scene.Colored, ShaderOf("sun"));
        Assert.Same(Scene.Grayscale, ShaderOf("fox"));
        Assert.Contains("button=Buy", Scene.Status());
        // restoreALL colours the named avatar itself.
        Scene.Carousel.restoreALL("fox");
        Assert.Same(Scene.Colored, ShaderOf("fox"));
        Scene.Carousel.Buy("sun");
        // The button turns to Select when the name bought is the front avatar's.
        Assert.Contains("button=Select", Scene.Status());
    }
}
