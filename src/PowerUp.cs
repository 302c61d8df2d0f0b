/*
 * Power-up shop data; the owned amount is kept in PlayerPrefs under "PowerUp" plus its name.
 */
using System;
using UnityEngine;

[Serializable]
public class PowerUp
{
    public string itemName, sprName, desc;
    public int price;

    public int Amount
    {
        get { return PlayerPrefs.GetInt("PowerUp" + itemName, 0); }
        set { PlayerPrefs.SetInt("PowerUp" + itemName, value); }
    }
}
