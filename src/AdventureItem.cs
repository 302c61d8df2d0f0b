/*
 * Shows one adventure: SetItem keeps the adventure's per-level stars and the panel and shows the
 * lock, and ClickLevel asks the panel to load any level whose entry is not -1.
 */
using UnityEngine;

public class AdventureItem : MonoBehaviour
{
    public GameObject groupLock;
    public UILabel lbStars;
    int adventureID;
    int[] stars;
    AdventureUI adventureUI;

    public void SetItem(int adventureID, int[] stars, int cumulativeStar, int requiredStars, AdventureUI adventureUI)
    {
        this.adventureID = adventureID;
        this.stars = stars;
        this.adventureUI = adventureUI;
        // The adventure stays locked while its first level is -1.
        groupLock.SetActive(stars[0] == -1);
        // A locked adventure shows progress toward unlocking, e.g. 2/3; an open one shows its own
        // star total.
        lbStars.text = stars[0] == -1 ? cumulativeStar + "/" + requiredStars : PersistenData.GetAdventureStarCount(adventureID) + "";
    }

    public void ClickLevel(int levelID)
    {
        if (stars[levelID] != -1)
            adventureUI.LoadAdventure(adventureID, levelID);
    }
}
