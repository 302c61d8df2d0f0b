/*
 * One shop grid entry holding a weapon or a power-up: each SetItem stores its item, and Show
 * activates the entry, sets the icon and refreshes the lock and in-use markers. ClickItem hands
 * the item back to the shop for its detail view.
 */
using UnityEngine;

public class ShopItemPrefab : MonoBehaviour
{
    public UISprite icon;
    public GameObject groupLock;
    public GameObject groupUsing;
    ShopItemUI shop;
    Weapon weapon;
    PowerUp powerUp;

    public void SetItem(ShopItemUI shop, Weapon weapon)
    {
        this.weapon = weapon;
        Show(shop, weapon.sprName);
    }

    public void SetItem(ShopItemUI shop, PowerUp powerUp)
    {
        this.powerUp = powerUp;
        Show(shop, powerUp.sprName);
    }

    void Show(ShopItemUI shop, string sprName)
    {
        this.shop = shop;
        gameObject.SetActive(true);
        icon.spriteName = sprName;
        UpdateShowItem();
        ShowUsing();
    }

    public void ClickItem()
    {
        if (weapon != null)
            shop.ShowItemData(weapon);
        else
            shop.ShowItemData(powerUp);
    }

    // Weapons not owned show the lock.
    public void UpdateShowItem()
    {
        groupLock.SetActive(weapon != null && !PersistenData.checkHasItem(weapon.PrefKey));
    }

    public void ShowUsing()
    {
        // The marker shows only on the weapon whose id equals UsingWeapon; power-up entries never
        // show it.
        groupUsing.SetActive(weapon != null && PersistenData.UsingWeapon == weapon.id);
    }
}
