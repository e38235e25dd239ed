// Shows and hides the panels under the UI root by name.
using DG.Tweening;
using UnityEngine;

public class UIManager : MonoBehaviour
{
    private static UIManager instance;
    public static UIManager Instance
    {
        // This is set only in Awake. A later UIManager replaces the reference.
        get { return instance; }
    }

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    // 在直接子物体(含未激活)中按名字找面板; actionType 为 Scale 时从 0 放大出现
    public void ShowHidePanel(string name, bool isShow, int actionType = 0)
    {
        // Transform.Find reads a name containing '/' as a path.
        Transform panel = transform.Find(name);
        if (panel == null)
        {
            Debug.LogError("找不到面板: " + name);
            return;
        }
        if (isShow && actionType == (int)ActionType.Scale)
        {
            // The scale is set to zero before activation, so the panel never shows a frame at full
            // size. It then grows over 0.3 seconds.
            panel.localScale = Vector3.zero;
            panel.gameObject.SetActive(true);
            panel.DOScale(Vector3.one, 0.3f);
        }
        else
        {
            // Hiding is always immediate; actionType is ignored when isShow is false.
            panel.gameObject.SetActive(isShow);
        }
    }
}
