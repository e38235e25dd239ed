using UnityEngine;

/// <summary>
/// Debug component; speed is not read by anything shown.
/// </summary>
public class TestInput : MonoBehaviour
{
    public float speed = 0.1f;
    // Start is called before the first frame update
    void Start ( )
    {
        GetStoreData ( );
        // Mathf.Cos takes radians, so Cos(PI) is -1 and Cos(90) is not zero.
        Debug.Log ( "mathCos:" + Mathf.Cos ( Mathf.PI ) );
        Debug.Log ( "mathCos:" + Mathf.Cos ( 90f ) );
    }

    // Update is called once per frame
    void Update ( )
    {

    }

    /// <summary>
    /// 获得数据
    /// </summary>
    /// <returns></returns>
    public void GetStoreData ( )
    {

    }
}
