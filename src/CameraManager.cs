// Game-scene cameras: lobby, common follow and tunnel cameras, and the camera effect.
using System.Collections;
using UnityEngine;

/// <summary>
/// Places the active camera each LateUpdate, after targets have moved that frame, adding a short
/// downward dip when the player enters water.
/// </summary>
public class CameraManager : MonoBehaviour
{
    private static CameraManager instance;
    /// <summary>
    /// Set in Awake, so the most recently awakened CameraManager is the one returned.
    /// </summary>
    public static CameraManager Instance
    {
        get { return instance; }
    }

    public Transform commonCamera;
    public Transform tunnelCamera;
    public Transform lobbyCamera;
    public GameObject cameraEffect;
    public Vector3 followOffset = new Vector3(0, 4, -8);

    private Transform commonTarget;   // 普通相机跟随目标
    private Transform tunnelTarget;   // 隧道相机跟随点
    private bool isInTunnel;
    private bool isHold;              // 复活时停住普通相机
    private float dipY;               // 落水时的下沉

    void Awake()
    {
        instance = this;
    }

    void LateUpdate()
    {
        // The offset includes the current dip, so both follow modes sink together during the water
        // effect.
        Vector3 offset = followOffset + Vector3.up * dipY;
        // Inside a tunnel only the tunnel camera moves. Otherwise the common camera follows unless
        // it is held, and a null target leaves it where it is.
        if (isInTunnel)
        {
            if (tunnelTarget != null)
            {
                tunnelCamera.position = tunnelTarget.position + offset;
            }
        }
        else if (commonTarget != null && !isHold)
        {
            commonCamera.position = commonTarget.position + offset;
        }
    }

    public void CameraEffectControl(bool boolValue)
    {
        cameraEffect.SetActive(boolValue);
    }

    // null 则停止跟随
    public void SetCame_CommonFollow(Transform target)
    {
        commonTarget = target;
    }

    // 大厅相机切到普通相机, 跟随玩家
    public void ChangeTwoToCommonCamera()
    {
        lobbyCamera.gameObject.SetActive(false);
        commonCamera.gameObject.SetActive(true);
        // Requires PlayerController.Instance to exist when called.
        commonTarget = PlayerController.Instance.transform;
    }

    public void StartCinemachineTunnelCamera(Transform target)
    {
        tunnelTarget = target;
        isInTunnel = true;
        tunnelCamera.gameObject.SetActive(true);
        commonCamera.gameObject.SetActive(false);
    }

    public void OverCinemachineCamera()
    {
        isInTunnel = false;
        tunnelTarget = null;
        commonCamera.gameObject.SetActive(true);
        tunnelCamera.gameObject.SetActive(false);
    }

    public void PlayCameraWaterAni()
    {
        // StopAllCoroutines restarts a dip that is already running, and it also stops any other
        // coroutine on this component.
        StopAllCoroutines();
        StartCoroutine(WaterDip());
    }

    // 0.15 秒下沉 0.5, 再 0.15 秒回来
    private IEnumerator WaterDip()
    {
        float time = 0;
        while (time < 0.3f)
        {
            time += Time.deltaTime;
            // At time 0.075, t is 0.5 and dipY is -0.25. After 0.15, t falls again, so at time
            // 0.225 t is 0.5 once more. Once time reaches 0.3 the loop ends and the dip is reset
            // to zero.
            float t = Mathf.Clamp01(time / 0.15f);
            if (time > 0.15f)
            {
                t = Mathf.Clamp01((0.3f - time) / 0.15f);
            }
            dipY = -0.5f * t;
            yield return null;
        }
        dipY = 0;
    }

    // hold: 相机停在 pos 处不跟随; false: 恢复跟随
    public void ReviveCommonCameraChange(bool hold, Vector3 pos)
    {
        isHold = hold;
        if (hold)
        {
            // The position is set only once, on hold. Releasing the hold does not move the camera;
            // LateUpdate simply resumes following.
            commonCamera.position = pos + followOffset;
        }
    }
}
