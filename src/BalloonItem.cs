using UnityEngine;

/// <summary>
/// Has a click handler that does nothing; tweenPosition is never assigned here.
/// </summary>
public class BalloonItem : MonoBehaviour
{
    private TweenPosition tweenPosition;
    // Start is called before the first frame update
    void Start ( )
    {

    }

    // Update is called once per frame
    void Update ( )
    {

    }

    /// <summary>
    /// 当点击时
    /// </summary>
    public void OnClick ( )
    {

    }
}
