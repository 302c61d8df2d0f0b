/*
 * Fills one mission row: the description label and the reward as text.
 */
using UnityEngine;

public class DailyMissionPrefab : MonoBehaviour
{
    public UILabel lbDesc;
    public UILabel lbReward;

    public void SetItem(DailyMission mission, DailyMissionController controller)
    {
        lbDesc.text = mission.desc;
        lbReward.text = mission.reward + "";
    }
}
