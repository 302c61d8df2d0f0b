// Stand-in for the NGUI widgets: no art and no drawing, only the values the menus set and read.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int width, height;
    public Color color = Color.white;

    public void MakePixelPerfect()
    {
    }
}

public class UISprite : UIWidget
{
    public string spriteName;
    public float fillAmount = 1;
}

public class UILabel : UIWidget
{
    public string text;
}

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200;

    // Lays the children out in a row.
    public void Reposition()
    {
        for (int i = 0; i < transform.childCount; i++)
            transform.GetChild(i).localPosition = new Vector3(i * cellWidth, 0, 0);
    }
}

public class UIScrollView : MonoBehaviour
{
    public void ResetPosition()
    {
    }
}

// No animation time here: playing forward jumps to the end.
public class UITweener : MonoBehaviour
{
    public float tweenFactor;

    public void ResetToBeginning()
    {
        tweenFactor = 0;
    }

    public void PlayForward()
    {
        tweenFactor = 1;
    }
}

public class TweenScale : UITweener
{
}
