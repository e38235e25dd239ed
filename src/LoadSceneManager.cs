// Loads scenes, keeping the async progress for the loading bar.
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadSceneManager : MonoBehaviour
{
    private static LoadSceneManager instance;
    /// <summary>
    /// This is null until a LoadSceneManager wakes. A later one overwrites the reference.
    /// </summary>
    public static LoadSceneManager Instance
    {
        get { return instance; }
    }

    private float loadProgress;
    public float LoadProgress
    {
        get { return loadProgress; }
    }

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    // 异步加载场景, 完成后显示 panel(为空则不显示)
    public void LoadEasyScene(int index, string panel)
    {
        StartCoroutine(WaitLoadScene(index, panel));
    }

    private IEnumerator WaitLoadScene(int index, string panel)
    {
        loadProgress = 0;
        AsyncOperation operation = SceneManager.LoadSceneAsync(index);
        // Unity's progress stops at 0.9 until activation completes. The bar therefore only reaches
        // 1 after isDone.
        while (!operation.isDone)
        {
            loadProgress = operation.progress;
            yield return null;
        }
        loadProgress = 1;
        if (!string.IsNullOrEmpty(panel))
        {
            // UIManager must exist after the load. Both managers are DontDestroyOnLoad, so they
            // survive the scene change.
            UIManager.Instance.ShowHidePanel(panel, true);
        }
    }

    public void LoadSceneDirect(int index)
    {
        // This loads synchronously and never updates loadProgress.
        SceneManager.LoadScene(index);
    }
}
