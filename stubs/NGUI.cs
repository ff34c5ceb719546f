// Stand-in for NGUI, the UI kit the windows are built with (no registry serves it): only the
// members this game's scripts call. Drawing is the engine's, which is not here either.
using System;
using UnityEngine;

public class UISprite : MonoBehaviour
{
}

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISlider : MonoBehaviour
{
    private float sliderValue;

    /// <summary>The thumb's position, kept between 0 and 1.</summary>
    public float value
    {
        get { return sliderValue; }
        set { sliderValue = Math.Clamp(value, 0f, 1f); }
    }
}

public class UITweener : MonoBehaviour
{
    /// <summary>How far the tween has played, 0 to 1.</summary>
    public float tweenFactor;

    public void ResetToBeginning()
    {
        tweenFactor = 0f;
    }
}

public class TweenScale : UITweener
{
}

public class TweenAlpha : UITweener
{
}

public class UIGrid : MonoBehaviour
{
    /// <summary>Puts the child under the grid.</summary>
    public void AddChild(Transform trans)
    {
        trans.parent = transform;
    }
}

public class UICenterOnChild : MonoBehaviour
{
}
