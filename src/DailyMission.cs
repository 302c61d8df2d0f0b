/*
 * Serializable data for one daily mission: its text and reward.
 */
using System;

[Serializable]
public class DailyMission
{
    public string desc;
    public int reward;
}
