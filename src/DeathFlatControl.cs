// The death plane (tag "Death") kept a fixed distance below the player or the last road passed.
using UnityEngine;

/// <summary>
/// Moves the death plane along z with the player every frame. Its height changes only through the
/// two methods below.
/// </summary>
public class DeathFlatControl : MonoBehaviour
{
    private static DeathFlatControl instance;
    public static DeathFlatControl Instance
    {
        get { return instance; }
    }

    public float distanceBelow = 15;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        // z 跟随玩家
        if (PlayerController.Instance != null)
        {
            Vector3 pos = transform.position;
            transform.position = new Vector3(pos.x, pos.y, PlayerController.Instance.transform.position.z);
        }
    }

    public void StartInitDeathPos()
    {
        Vector3 playerPos = PlayerController.Instance.transform.position;
        // With the player at y = 0.5 and the default distance of 15, the plane goes to y = -14.5.
        transform.position = new Vector3(transform.position.x, playerPos.y - distanceBelow, playerPos.z);
    }

    public void ChangeDeathFlatHeight(Transform road)
    {
        Vector3 pos = transform.position;
        // Only the height is changed, to the road's y minus distanceBelow; x and z stay as they
        // were.
        transform.position = new Vector3(pos.x, road.position.y - distanceBelow, pos.z);
    }
}
