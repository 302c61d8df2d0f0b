/*
 * Runs a shop screen that lists weapons or power-ups as item prefabs in a scrolling grid and shows
 * the selected entry's details. ShowShop opens the screen on the weapon tab. Picking an entry
 * calls back into ShowItemData, which fills the detail panel and sets the price buttons through
 * ShowPrices. Coin or in-app purchases, upgrades and equipping change persisted data and then
 * redraw the same panel. The field showType is shared by the tab switch, the purchase paths and
 * the coin-change handler to decide which item they act on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Events;

public partial class ShopItemUI : GameUI {

    public UIGrid grid;
    public UIScrollView scrollView;
    public ShopItemPrefab shopItemPrefab;
    /// <summary>
    /// Prefabs instantiated for the current tab, in grid order; the first one is auto-selected
    /// after a tab switch.
    /// </summary>
    [SerializeField] private List<ShopItemPrefab> currentListing;
    /// <summary>
    /// The tab button currently highlighted, or null before the first switch.
    /// </summary>
    UISprite sprShowing;
    public UISprite spriteIcon;
    public UISprite sprButtonPlayer, sprButtonWeapons, sprButtonPowerUps;
    public UILabel lbName;
    public UILabel lbHowToUse;
    public UILabel lbCoin;
    public UILabel lbInapp;
    public UIGrid gridBuy;
    public GameObject groupWeapon;
    public GameObject groupPowerUp;
    public GameObject groupSpecialBundle;
    public GameObject groupBuy;
    public GameObject groupUse;
    public GameObject buttonUse;
    public GameObject buttonCoin;
    public GameObject buttonInapp;
    public GameObject buttonUpgrade;
    /// <summary>
    /// Entry animations that are rewound and replayed on every ShowShop.
    /// </summary>
    public UITweener[] tweeners;

    [SerializeField]
    ShopItemType showType;
    Weapon showingWeapon;
    PowerUp showingPowerUp;

    void Start()
    {
        // Keeps the coin and upgrade button colours in step with the balance while the shop
        // exists.
        PersistenData.OnCoinChange += OnCoinChange;
    }
  
    public void ShowShop()
    {
        Show();
        ShowWeapons();
        foreach (UITweener obj in tweeners)
        {
            obj.ResetToBeginning();
            obj.PlayForward();
        }
		// The inline ad is requested only once the adventure star count for index 0 is positive.
		if(PersistenData.GetAdventureStarCount(0)>0)
			PRISATORGameJUCall.GetInstance().showads("gameininline","ShopItemUI ShowShop");
    }

    public void HideShop()
    {
        Hide();
        Game.instance.ShowMenuButtons();
    }

    public void ShowWeapons()
    {
        Show(ShopItemType.Weapon);
    }

    public void ShowPlayerData()
    {
        Show(ShopItemType.Player);
    }

    public void ShowPowerUps()
    {
        Show(ShopItemType.PowerUp);
    }

    public void ShowSpecialPacks()
    {
        Show(ShopItemType.SpecialBundle);
    }

    void Show(ShopItemType type)
    {
        // Returns early when the tab is already the current one, so reselecting a tab does not
        // rebuild the grid.
        if (showType == type) return;
        if(currentListing == null)
            currentListing = new List<ShopItemPrefab>();
        // Un-highlights the previous tab: width back to 200 and white label.
        if (sprShowing != null)
        {
            sprShowing.width = 200;
            sprShowing.transform.GetChild(0).GetComponent<UILabel>().color = Color.white;
        }
        showType = type;
        switch (showType)
        {
            // The Player tab only moves the highlight; the grid keeps whatever it listed before.
            case ShopItemType.Player:
                sprShowing = sprButtonPlayer;
                break;
            case ShopItemType.Weapon:
                sprShowing = sprButtonWeapons;
                clearGrid();
                foreach (var item in Storage.instance.weapons)
                {
                    ShopItemPrefab prefab = Instantiate(shopItemPrefab, grid.transform);
                    prefab.SetItem(this, item);
                    currentListing.Add(prefab);
                }
                break;
            case ShopItemType.PowerUp:
                sprShowing = sprButtonPowerUps;
                clearGrid();
                foreach (var item in Storage.instance.powerUps)
                {
                    ShopItemPrefab prefab = Instantiate(shopItemPrefab, grid.transform);
                    prefab.SetItem(this, item);
                    currentListing.Add(prefab);
                }
                break;
        }
        // Highlights the new tab with width 275 and an orange label on its first child.
        sprShowing.width = 275;
        sprShowing.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(252, 98, 33, 255);
        if(currentListing.Count>0)
            currentListing[0].ClickItem();
        // Destroy only takes effect at the end of the frame, so the reposition waits briefly for
        // the removed children to be gone before laying out the grid again.
        Invoke("resetPosition", 0.02f);
    }

    void clearGrid()
    {
        // The listing is cleared only when the grid had children; the children are destroyed from
        // the last index down to the first.
        if (grid.transform.childCount != 0)
        {
            for (int i = grid.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(grid.transform.GetChild(i).gameObject);
            }
            currentListing.Clear();
        }
    }

    void resetPosition()
    {
        grid.Reposition();
        scrollView.ResetPosition();
    }

    public void ShowItemData(Weapon weapon)
    {
        showType = ShopItemType.Weapon;
        groupWeapon.SetActive(true);
        groupPowerUp.SetActive(false);
        groupSpecialBundle.SetActive(false);
        showingWeapon = weapon;
        lbName.text = weapon.itemName;

        spriteIcon.spriteName = weapon.sprName;
        spriteIcon.MakePixelPerfect();

        // Each bar is a 0 to 1 fill: damage 50 gives 0.5, a cooldown of 0.3 gives 0.7, recoil 250
        // gives 0.5.
        sprDamage.fillAmount = weapon.damage / 100f;
        sprROF.fillAmount = 1 - weapon.shootCooldown;
        sprRecoil.fillAmount = weapon.recoilForce / 500f;

        // Uses colour markup: with base ammo 30, level 2 and upgrade ammo 10 the label reads 30 in
        // white then +20 in blue.
        lbAmmoCount.text = "[FFFFFFFF]" + weapon.baseAmmo + "[-]";

        if (weapon.Level > 0)
        {
            lbAmmoCount.text += " [00BDFFFF]+" + weapon.Level * weapon.upgradeAmmo + "[-]";
        }

        lbUpgradePrice.text = weapon.priceUpgrade + "";
        lbAddUpgrade.text = Game.instance.language.UsingPack["upgrade"].Value + "\n+" + weapon.upgradeAmmo + " " + Game.instance.language.UsingPack["ammo"].Value;

        // Icons taller than 70 are scaled down: height 140 gives 0.5, and the negative x mirrors
        // the sprite horizontally.
        if (spriteIcon.height > 70)
        {
            float scale = 70f / spriteIcon.height;
            spriteIcon.transform.localScale = new Vector3(-1f, 1f, 1f) * scale;
        }
        bool hasIt = PersistenData.checkHasItem(weapon.PrefKey);
        if (hasIt)
        {
            // Levels are stored from 0, so level 0 is shown as 1.
            lbLevel.text = (weapon.Level + 1) + "";
        }
        else
        {
            lbLevel.text = "未解锁";
        }

        CheckShowItemUnlocked(hasIt);
        ShowPrices(weapon.priceCoin, weapon.priceInapp);

        // Level 9 (shown as 10) is the cap; at that point the upgrade group is hidden.
        if(weapon.Level>= 9)
        {
            lbUpgradeDesc.color = Color.red;
            lbUpgradeDesc.text = Game.instance.language.UsingPack["maximumlevel"].Value;
            groupUpgrade.SetActive(false);
        }
        else
        {
            lbUpgradeDesc.color = Color.green;
            lbUpgradeDesc.text = Game.instance.language.UsingPack["youcanupgrade"].Value;
            groupUpgrade.SetActive(true);
        }

    }

    public void ShowItemData(PowerUp powerUpData)
    {
        showType = ShopItemType.PowerUp;
        groupWeapon.SetActive(false);
        groupPowerUp.SetActive(true);
        groupSpecialBundle.SetActive(false);

        showingPowerUp = powerUpData;
        lbName.text = powerUpData.itemName;
        spriteIcon.spriteName = powerUpData.sprName;
        spriteIcon.MakePixelPerfect();


        lbAmount.text = powerUpData.Amount + "";
        lbDesc.text = powerUpData.desc;

        // Also forces the buy group visible, since power-ups can be bought repeatedly.
        ShowNumberPowerUp();

        // Power-ups have no in-app price, so passing 0 hides that button.
        ShowPrices(powerUpData.price, 0);
    }

    /// <summary>
    /// The argument is ignored; the balance is read again from PersistenData. A button turns grey
    /// when its price exceeds the coins held.
    /// </summary>
    void OnCoinChange(int coin)
    {
        switch (showType)
        {
            case ShopItemType.Player:
                break;
            case ShopItemType.Weapon:
                if (showingWeapon != null)
                {
                    buttonCoin.GetComponent<UISprite>().color = (showingWeapon.priceCoin > PersistenData.Coin) ? Color.grey : (Color)new Color32(38, 147, 40, 255);
                    buttonUpgrade.GetComponent<UISprite>().color = (showingWeapon.priceUpgrade > PersistenData.Coin) ? Color.grey : (Color)new Color32(38, 119, 147, 255);
                }
                break;
            case ShopItemType.PowerUp:
                if(showingPowerUp != null)
                {
                    buttonCoin.GetComponent<UISprite>().color = (showingPowerUp.price > PersistenData.Coin) ? Color.grey : (Color)new Color32(38, 147, 40, 255);
                }
                break;
            case ShopItemType.SpecialBundle:
                break;
            default:
                break;
        }
    }

    public void BuyWithInapp()
    {
        UnityEvent onSuccess = new UnityEvent();
        // The unlock runs only from the purchase success event, not when BuyProduct returns.
        onSuccess.AddListener(() =>
        {
            if (showingWeapon != null)
            {
                UnlockProcess();
            }
        });

        FindObjectOfType<GOIAP>().BuyProduct(showingWeapon.sku, onSuccess);
    }

    public void WatchVideoGet250Coins()
    {
        UnityEvent onEarnRewardSuccess = new UnityEvent();
        onEarnRewardSuccess.AddListener(() =>
        {
            PersistenData.Coin += 250;
        });

        // Adds 250 coins only on the reward success event; the second event has no listeners.
        FindObjectOfType<GOAD>().ShowRewarded(onEarnRewardSuccess, new UnityEvent());
    }

    public void BuyWithCoin()
    {
        switch (showType)
        {
            case ShopItemType.Weapon:
                // Coins are deducted only when the balance covers the price: 500 coins and a price
                // of 300 leave 200, then the item is unlocked.
                if (PersistenData.Coin >= showingWeapon.priceCoin)
                {
                    PersistenData.Coin -= showingWeapon.priceCoin;
                    UnlockProcess();
                }
                break;
            case ShopItemType.PowerUp:
                if(PersistenData.Coin >= showingPowerUp.price)
                {
                    PersistenData.Coin -= showingPowerUp.price;
                    UnlockProcess();
                }
                break;
            case ShopItemType.SpecialBundle:
                break;
        }
    }

    void UnlockProcess()
    {
        switch (showType)
        {
            case ShopItemType.Weapon:
                // Records the weapon's key as owned, then refreshes the list entries, the buy/use
                // groups and the detail panel.
                PersistenData.addNewPurchaseData(showingWeapon.PrefKey);
                CheckShowItemUnlocked(true);
                ShowItemData(showingWeapon);
                break;
            case ShopItemType.PowerUp:
                // Power-ups stack, so each purchase adds one to the held amount.
                showingPowerUp.Amount++;
                ShowNumberPowerUp();
                break;
        }
    }

    void CheckShowItemUnlocked(bool unlocked)
    {
        // Each list entry refreshes its own display before the buy group and use group are
        // swapped.
        foreach (var item in currentListing)
        {
            item.UpdateShowItem();
        }
        groupBuy.SetActive(!unlocked);
        groupUse.SetActive(unlocked);
    }

    void ShowNumberPowerUp()
    {
        groupBuy.SetActive(true);
        groupUse.SetActive(false);
        lbAmount.text = showingPowerUp.Amount + "";
    }

    void ShowPrices(int coin, int inapp)
    {
        lbCoin.text = coin + "";
        lbInapp.text = inapp + "";
        // A zero price hides its button; the grid is then repositioned to close the gap and the
        // colours are refreshed for the current balance.
        buttonCoin.SetActive(coin > 0);
        buttonInapp.SetActive(inapp > 0);
        gridBuy.Reposition();
        OnCoinChange(PersistenData.Coin);
    }

    public void UpgradeWeapon()
    {
        if (PersistenData.Coin >= showingWeapon.priceUpgrade)
        {
            // Finds the stored weapon with the same id and raises the level on that entry, then
            // shows it.
            foreach (var item in Storage.instance.weapons)
            {
                if (item.id == showingWeapon.id)
                {
                    PersistenData.Coin -= showingWeapon.priceUpgrade;
                    item.Level += 1;
                    ShowItemData(item);
                    break;
                }
            }
        }
    }

    public void EquipWeapon()
    {
        if (showType == ShopItemType.Weapon)
        {
            // Equipping the weapon already in use unequips it by storing -1.
            if (PersistenData.UsingWeapon != showingWeapon.id)
            {
                PersistenData.UseWeapon(showingWeapon.id);
            }
            else
            {
                PersistenData.UseWeapon(-1);
            }
            ShowItemData(showingWeapon);
            // Each list entry updates its own in-use marker after the change.
            foreach (var item in currentListing)
            {
                item.ShowUsing();
            }
        }
    }

    /// <summary>
    /// Detail widgets filled only for weapons.
    /// </summary>
    [Header("Weapons Group")]
    public UISprite sprDamage;
    public UISprite sprROF;
    public UISprite sprRecoil;
    public UILabel lbAmmoCount;
    public UILabel lbUpgradePrice;
    public UILabel lbAddUpgrade;
    public UILabel lbUpgradeDesc;
    public UILabel lbLevel;
    
    public GameObject groupUpgrade;

    /// <summary>
    /// Detail widgets filled only for power-ups.
    /// </summary>
    [Header("Power-Ups Group")]
    public UILabel lbAmount;
    public UILabel lbDesc;

    [Header("Special Packs Group")]
    public UILabel lbLongDesc;
}
