using UnityEngine;

/// <summary>
/// Resets rotation every physics step so the object keeps world orientation whatever its parent
/// does.
/// </summary>
public class FollowPointControl : MonoBehaviour
{



    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    private void FixedUpdate()
    {
        this.transform.rotation = Quaternion.identity;

    }

}
