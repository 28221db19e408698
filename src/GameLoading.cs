/*
 * Loads the scene named in Global.levelName in the background, logging rounded progress each frame
 * until the load finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameLoading: MonoBehaviour
{
    private AsyncOperation async;
    private int pRounded = 0;
    IEnumerator Start(){
        async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(Global.levelName);
        while (!async.isDone){
            // Progress is scaled by 110 and then rounded, so a progress of 0.9 logs 99.
            pRounded = Mathf.RoundToInt(async.progress * 110f);
            Debug.Log("Прогресс загрузки: " + pRounded + " %.");
            yield return true;
        }
    }

    void Update() {}
}
