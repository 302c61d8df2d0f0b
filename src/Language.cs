/*
 * On Start, parses the JSON in pack into UsingPack, so pack must be set first.
 */
using SimpleJSON;
using UnityEngine;

public class Language : MonoBehaviour
{
    public TextAsset pack;
    public JSONNode UsingPack;

    void Start()
    {
        UsingPack = JSON.Parse(pack.text);
    }
}
