/*
 * Shows the daily mission panel, binds each of today's missions to the matching prefab, then
 * replays the scale tween from its start.
 */
using UnityEngine;

public class DailyMissionUI : GameUI
{
    public DailyMissionController controller;
    public DailyMissionPrefab[] items;
    public TweenScale tweener;

    public void ShowPanel()
    {
        Show();
        // Needs items to have at least as many entries as todayMissions.
        for (int i = 0; i < controller.todayMissions.Length; i++)
        {
            items[i].SetItem(controller.todayMissions[i], controller);
        }

        tweener.ResetToBeginning();
        tweener.PlayForward();

        if (PersistenData.GetAdventureStarCount(0) > 0)
        {
            PRISATORGameJUCall .GetInstance ().showads ("gameininline","DailyMissionUI ShowPanel");
        }
    }
}
