/*
 * Holds the adventure, weapon and power-up lists and publishes itself as instance on Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class Storage : MonoBehaviour
{
    public static Storage instance;
    public List<Adventure> adventures;
    public List<Weapon> weapons;
    public List<PowerUp> powerUps;

    void Awake()
    {
        instance = this;
    }
}
