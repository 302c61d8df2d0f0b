/*
 * Weapon stats and prices; its upgrade level is saved under PrefKey ("Weapon" plus id), which the
 * purchase flag also uses after "Purchased".
 */
using System;
using UnityEngine;

[Serializable]
public class Weapon
{
    public int id;
    public string itemName, sprName, sku;
    public float damage, shootCooldown, recoilForce;
    public int baseAmmo, upgradeAmmo, priceCoin, priceInapp, priceUpgrade;

    public string PrefKey => "Weapon" + id;

    public int Level
    {
        get { return PlayerPrefs.GetInt(PrefKey, 0); }
        set { PlayerPrefs.SetInt(PrefKey, value); }
    }
}
