using UnityEngine;

/// <summary>
/// Holds a reference to an alpha tween; no behaviour is shown.
/// </summary>
public class EffectPanel : MonoBehaviour
{
    public TweenAlpha effectTweenAlpha;
    // Start is called before the first frame update
    void Start ( )
    {

    }

    // Update is called once per frame
    void Update ( )
    {

    }
}
