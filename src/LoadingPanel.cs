/*
 * Drives a loading screen: a fill bar tracks LoadSceneManager progress every frame, and one second
 * after Start scene 1 loads with CommonPanel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingPanel : MonoBehaviour {
    public UITexture loSp;

    private void Start() {
        StartCoroutine(WaitFor());
    }

    private IEnumerator WaitFor() {
        yield return new WaitForSeconds(1);
        LoadSceneManager.Instance.LoadEasyScene(1, "CommonPanel");
    }

    void Update() {
        loSp.fillAmount = LoadSceneManager.Instance.LoadProgress + 0.05f;
    }
}
