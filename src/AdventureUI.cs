/*
 * Builds the adventure selection panel: sums stars earned over every adventure, unlocks each
 * adventure whose star requirement is met, fills the item widgets and shows the panel.
 */
using UnityEngine;

public class AdventureUI : GameUI
{
    public AdventureItem[] items;

    public void ShowAdventurePanel()
    {
        int cumulativeStar = 0;
        for(int i = 0; i < Storage.instance.adventures.Count; i++)
        {
            int[] stars = PersistenData.GetAdventureStars(i);
            // A value of -1 is skipped and adds nothing, so stars {3, 2, -1} add 5.
            foreach (int star in stars)
                if(star != -1)
                    cumulativeStar += star;
        }

        for(int i = 0; i < items.Length; i++)
        {
            // A negative first-level value means the adventure is still locked; writing 0 unlocks
            // it before its item rereads the stars.
            if (cumulativeStar >= Storage.instance.adventures[i].requiredStars && PersistenData.GetAdventureStars(i)[0] < 0)
            {
                PersistenData.SetLevelStar(i, 0, 0);
            }
            items[i].SetItem(i, PersistenData.GetAdventureStars(i), cumulativeStar, Storage.instance.adventures[i].requiredStars, this);
        }
        Show();
        if (PersistenData.GetAdventureStarCount(0) > 0)
        {
            PRISATORGameJUCall.GetInstance().showads("gameininline", "AdventureUI ShowAdventurePanel");
        }
    }

    public void HideAdventurePanel()
    {
        Hide();
        Game.instance.ShowMenuButtons();
    }

    public void LoadAdventure(int adventureID, int levelID)
    {
        Game.instance.LoadGameplay(Game.GameplayMode.ADVENTURE, adventureID, levelID);
    }
}
