/*
 * Shows or hides the object this behaviour sits on.
 */
using UnityEngine;

public class GameUI : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
