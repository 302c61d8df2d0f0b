/*
 * Behaviour that only holds today's missions, set from outside.
 */
using UnityEngine;

public class DailyMissionController : MonoBehaviour
{
    public DailyMission[] todayMissions;
}
