/*
 * Serializable data: stars needed to unlock an adventure and its level count.
 */
using System;

[Serializable]
public class Adventure
{
    public int requiredStars;
    public int levelCount;
}
