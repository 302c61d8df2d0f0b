/*
 * Static front for saved progress, all kept in PlayerPrefs: the coin balance with a change event,
 * the chosen weapon, purchase flags, and each adventure's per-level stars stored as comma-joined
 * text.
 */
using System;
using System.Linq;
using UnityEngine;

public static class PersistenData
{
    public static event Action<int> OnCoinChange;

    public static int Coin
    {
        get { return PlayerPrefs.GetInt("Coin", 0); }
        set
        {
            PlayerPrefs.SetInt("Coin", value);
            // Fires after the write, so handlers that read Coin see the new value.
            OnCoinChange?.Invoke(value);
        }
    }

    public static int UsingWeapon => PlayerPrefs.GetInt("UsingWeapon", -1);

    public static void UseWeapon(int id)
    {
        PlayerPrefs.SetInt("UsingWeapon", id);
    }

    public static bool checkHasItem(string key)
    {
        return PlayerPrefs.GetInt("Purchased" + key, 0) == 1;
    }

    public static void addNewPurchaseData(string key)
    {
        PlayerPrefs.SetInt("Purchased" + key, 1);
    }

    // One entry a level; -1 while the level is locked.
    public static int[] GetAdventureStars(int adventure)
    {
        string saved = PlayerPrefs.GetString("Stars" + adventure, "");
        // With nothing stored, this gives one -1 per level from Storage, e.g. levelCount 3 gives
        // {-1, -1, -1}; Storage.instance must exist.
        if (saved == "")
            return Enumerable.Repeat(-1, Storage.instance.adventures[adventure].levelCount).ToArray();
        return saved.Split(',').Select(int.Parse).ToArray();
    }

    public static void SetLevelStar(int adventure, int level, int star)
    {
        // Read, change, write back: SetLevelStar(0, 0, 2) with nothing stored saves "2,-1,-1"; a
        // level past the array throws.
        int[] stars = GetAdventureStars(adventure);
        stars[level] = star;
        PlayerPrefs.SetString("Stars" + adventure, string.Join(",", stars));
    }

    public static int GetAdventureStarCount(int adventure)
    {
        // Entries of -1 are skipped, so {2, 1, -1} counts 3.
        return GetAdventureStars(adventure).Where(star => star != -1).Sum();
    }
}
