/*
 * xUnit tests that drive the menu the way the example player does: each starts from a fresh
 * Scene.Build, clicks through Scene.Click and checks component state and the captured console
 * text. The constructor wipes PlayerPrefs, makes the ad stub report watched videos, captures the
 * console and builds, so each test starts with no coins, stars or purchases. Prefs and the static
 * instances carry over from click to click within a test, so later steps build on earlier ones.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using Xunit;
using Object = UnityEngine.Object;

// One class, so the tests run one at a time.
public class MenuTests
{
    StringWriter output = new StringWriter();
    ShopItemUI shop;

    public MenuTests()
    {
        // DeleteAll also deletes the prefs file, so no earlier progress leaks in.
        PlayerPrefs.DeleteAll();
        PRISATORGameJUCall.GetInstance().videoWatched = true;
        // The console is captured before Build, so Build's own prints, such as GOAD Init, land in
        // output.
        Console.SetOut(output);
        Scene.Build();
        shop = Find<ShopItemUI>();
    }

    static T Find<T>() where T : Object
    {
        return (T)Object.FindObjectsOfType(typeof(T), true)[0];
    }

    ShopItemPrefab Entry(int index)
    {
        return shop.grid.transform.GetChild(index).GetComponent<ShopItemPrefab>();
    }

    [Fact]
    public void AdventurePanelOpensAdventuresByStars()
    {
        AdventureUI ui = Find<AdventureUI>();
        Scene.Click("AdventureUI ShowAdventurePanel");
        Assert.True(ui.gameObject.activeSelf);
        // With nothing stored this would be all -1; {0, -1, -1} shows that the click saved level 0
        // of adventure 0 as open.
        Assert.Equal(new[] { 0, -1, -1 }, PersistenData.GetAdventureStars(0));
        Assert.DoesNotContain("gameininline", output.ToString());
        PersistenData.SetLevelStar(0, 0, 2);
        // The panel is reopened so each AdventureItem gets a fresh stars array; otherwise each
        // keeps the array from its last SetItem.
        Scene.Click("AdventureUI ShowAdventurePanel");
        Assert.True(ui.items[1].groupLock.activeSelf);
        // Two stars are short of the 3 that adventure 1 requires, so its lock stays and its label
        // reads 2/3.
        Assert.Equal("2/3", ui.items[1].lbStars.text);
        Assert.Contains("gameininline from AdventureUI", output.ToString());
        // One more star makes 2 + 1 = 3, which reaches adventure 1's threshold; adventure 0's
        // label then shows that sum.
        PersistenData.SetLevelStar(0, 1, 1);
        Scene.Click("AdventureUI ShowAdventurePanel");
        Assert.False(ui.items[1].groupLock.activeSelf);
        Assert.Equal("3", ui.items[0].lbStars.text);
    }

    [Fact]
    public void OpenLevelLoadsAndPanelHides()
    {
        Scene.Click("AdventureUI ShowAdventurePanel");
        // Level 1 is still -1, so ClickLevel ignores the click and no scene loads.
        Scene.Click("AdventureItem#0 ClickLevel 1");
        Assert.DoesNotContain("Gameplay", output.ToString());
        Game.instance.menuButtons.SetActive(false);
        Scene.Click("AdventureUI HideAdventurePanel");
        Assert.False(Find<AdventureUI>().gameObject.activeSelf);
        Assert.True(Game.instance.menuButtons.activeSelf);
        // Storing 0 stars opens level 1; the panel is reopened so the item sees it.
        PersistenData.SetLevelStar(0, 1, 0);
        Scene.Click("AdventureUI ShowAdventurePanel");
        Scene.Click("AdventureItem#0 ClickLevel 1");
        Assert.Contains("Scene: Gameplay", output.ToString());
        Assert.Equal((0, 1), (Game.instance.adventureID, Game.instance.levelID));
    }

    [Fact]
    public void DailyMissionsShowTodaysMissions()
    {
        DailyMissionUI ui = Find<DailyMissionUI>();
        Scene.Click("DailyMissionUI ShowPanel");
        Assert.True(ui.gameObject.activeSelf);
        Assert.Equal("Collect 500 coins 50", ui.items[1].lbDesc.text + " " + ui.items[1].lbReward.text);
        Assert.Equal(1, ui.tweener.tweenFactor);
    }

    [Fact]
    public void AdsGoThroughTheBridge()
    {
        GOAD ad = Find<GOAD>();
        Assert.Contains("GOAD Init", output.ToString());
        ad.ShowInterstial(null);
        // The ad stub prints the type and then the caller, so this is type gameininline sent from
        // GOAD ShowInterstial.
        Assert.Contains("gameininline from GOAD ShowInterstial", output.ToString());
        string result = "";
        UnityEvent completed = new UnityEvent(), failed = new UnityEvent();
        completed.AddListener(() => result += "completed ");
        failed.AddListener(() => result += "failed");
        Assert.True(ad.IsRewardedReady());
        ad.ShowRewarded(completed, failed);
        PRISATORGameJUCall.GetInstance().videoWatched = false;
        // The stub reports the first video as watched and, once videoWatched is cleared, the
        // second as unwatched, so each listener runs once.
        ad.ShowRewarded(completed, failed);
        Assert.Equal("completed failed", result);
    }

    [Fact]
    public void ShopOpensOnWeaponsSwitchesTabsAndSellsPowerUps()
    {
        // Exactly the Shield's price of 50, so buying it below leaves 0.
        PersistenData.Coin = 50;
        Scene.Click("ShopItemUI ShowShop");
        Assert.True(shop.gameObject.activeSelf);
        Assert.Equal(1, shop.tweeners[1].tweenFactor);
        Assert.Equal("Pistol", shop.lbName.text);
        Scene.Click("ShopItemUI ShowPowerUps");
        Assert.Equal(200, shop.sprButtonWeapons.width);
        Assert.Equal(new Color32(252, 98, 33, 255), shop.sprButtonPowerUps.transform.GetChild(0).GetComponent<UILabel>().color);
        Assert.Equal(275, shop.sprButtonPowerUps.width);
        ShopItemPrefab entry = Entry(0);
        // The stub grid puts child i at i × 200, so the first entry sits at 0.
        Assert.Equal(0, entry.transform.localPosition.x);
        Scene.Click("ShopItemUI ShowPowerUps");
        Assert.Same(entry, Entry(0));
        Assert.Equal("Blocks one hit 0", shop.lbDesc.text + " " + shop.lbAmount.text);
        Scene.Click("ShopItemUI BuyWithCoin");
        Assert.Equal("1 0", shop.lbAmount.text + " " + PersistenData.Coin);
        Scene.Click("ShopItemUI ShowPlayerData");
        Assert.Equal(275, shop.sprButtonPlayer.width);
        Game.instance.menuButtons.SetActive(false);
        Scene.Click("ShopItemUI HideShop");
        Assert.False(shop.gameObject.activeSelf);
        Assert.True(Game.instance.menuButtons.activeSelf);
    }

    [Fact]
    public void WeaponDetailsShowStatsLevelAndUpgrade()
    {
        Storage.instance.weapons[0].Level = 3;
        Scene.Click("ShopItemUI ShowShop");
        Assert.Equal(new[] { 0.4f, 0.75f, 0.5f }, new[] { shop.sprDamage.fillAmount, shop.sprROF.fillAmount, shop.sprRecoil.fillAmount });
        Assert.Equal("[FFFFFFFF]12[-] [00BDFFFF]+15[-]", shop.lbAmmoCount.text);
        Assert.Equal("Upgrade\n+5 ammo", shop.lbAddUpgrade.text);
        Assert.Equal("未解锁", shop.lbLevel.text);
        Storage.instance.weapons[1].Level = 9;
        // Flags the Shotgun as owned, under Purchased plus its PrefKey, Weapon1.
        PersistenData.addNewPurchaseData("Weapon1");
        // #1 is the second shown ShopItemPrefab; the inactive template is not counted.
        Scene.Click("ShopItemPrefab#1 ClickItem");
        Assert.Equal("10", shop.lbLevel.text);
        Assert.True(shop.groupUse.activeSelf);
        Assert.False(shop.groupUpgrade.activeSelf);
    }

    [Fact]
    public void VideoCoinsRecolourAndBuyTheShownWeapon()
    {
        Scene.Click("ShopItemUI ShowShop");
        Scene.Click("ShopItemPrefab#1 ClickItem");
        // 0 coins cannot pay the Shotgun's 250, so nothing is bought and the coin button turns
        // grey.
        Scene.Click("ShopItemUI BuyWithCoin");
        Assert.False(PersistenData.checkHasItem("Weapon1"));
        Assert.Equal(Color.grey, shop.buttonCoin.GetComponent<UISprite>().color);
        PRISATORGameJUCall.GetInstance().videoWatched = false;
        Scene.Click("ShopItemUI WatchVideoGet250Coins");
        Assert.Equal(0, PersistenData.Coin);
        PRISATORGameJUCall.GetInstance().videoWatched = true;
        Scene.Click("ShopItemUI WatchVideoGet250Coins");
        Assert.Equal(250, PersistenData.Coin);
        Assert.Equal(new Color32(38, 147, 40, 255), shop.buttonCoin.GetComponent<UISprite>().color);
        // 250 − 250 = 0, and the entry's lock hides now that the Shotgun is owned.
        Scene.Click("ShopItemUI BuyWithCoin");
        Assert.Equal(0, PersistenData.Coin);
        Assert.False(Entry(1).groupLock.activeSelf);
    }

    [Fact]
    public void InappPurchaseUnlocksOnlyWhenPaid()
    {
        Scene.Click("ShopItemUI ShowShop");
        Scene.Click("ShopItemUI BuyWithInapp");
        Assert.False(PersistenData.checkHasItem("Weapon0"));
        UnityPurchasing.payNext = true;
        // payNext pays for this one purchase and then resets itself.
        Scene.Click("ShopItemUI BuyWithInapp");
        Assert.True(PersistenData.checkHasItem("Weapon0"));
    }

    [Fact]
    public void UpgradeTakesPriceAndRaisesLevel()
    {
        Scene.Click("ShopItemUI ShowShop");
        PersistenData.Coin = 99;
        // 99 is one short of the Pistol's priceUpgrade of 100, so nothing changes.
        Scene.Click("ShopItemUI UpgradeWeapon");
        Assert.Equal(0, Storage.instance.weapons[0].Level);
        PersistenData.Coin = 100;
        Scene.Click("ShopItemUI UpgradeWeapon");
        Assert.Equal(1, Storage.instance.weapons[0].Level);
        Assert.Equal(0, PersistenData.Coin);
    }

    [Fact]
    public void EquipTogglesAndRefreshesMarkers()
    {
        Scene.Click("ShopItemUI ShowShop");
        Scene.Click("ShopItemUI EquipWeapon");
        // Equip is clicked on the first shown weapon and then on the second, so the marker must
        // move off entry 0.
        Scene.Click("ShopItemPrefab#1 ClickItem");
        Scene.Click("ShopItemUI EquipWeapon");
        Assert.Equal(1, PersistenData.UsingWeapon);
        Assert.False(Entry(0).groupUsing.activeSelf);
        Assert.True(Entry(1).groupUsing.activeSelf);
        // Equipping the weapon in use again is expected to clear the choice to -1.
        Scene.Click("ShopItemUI EquipWeapon");
        Assert.Equal(-1, PersistenData.UsingWeapon);
        Assert.False(Entry(1).groupUsing.activeSelf);
    }
}
