using UnityEngine;

/// <summary>
/// Debug component that logs collision and trigger contacts.
/// </summary>
public class TestCollision : MonoBehaviour
{
    // Start is called before the first frame update
    void Start ( )
    {

    }

    // Update is called once per frame
    void Update ( )
    {

    }

    /// <summary>
    /// Logs a physical collision.
    /// </summary>
    private void OnCollisionEnter ( Collision collision )
    {
        Debug.Log ( "collision" );
    }

    /// <summary>
    /// Logs a trigger contact.
    /// </summary>
    private void OnTriggerEnter ( Collider other )
    {
        Debug.Log ( "trigger" );
    }
}
