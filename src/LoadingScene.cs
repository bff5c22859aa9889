/*
 * Loads the scene named by GameSceneManager asynchronously and shows a percentage that climbs
 * toward the real load progress. Start begins the load with scene activation held back. Update
 * then advances the shown value by at most one point per frame. Once the shown value reaches 100,
 * Update lets the scene activate.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class LoadingScene : MonoBehaviour {

    public Text processText;

    private AsyncOperation async = null; //读取进度信息
    private int _nowprocess = 0;
    private bool _isOver = false;
    // Use this for initialization
    void Start () {
        GameBMGController.share.PlayInGame();
        _nowprocess = 0;
        SetLoadingPercentage(0);
        StartCoroutine(loadScene());
    }

    IEnumerator loadScene()
    {
        async = SceneManager.LoadSceneAsync(GameSceneManager.share.NextScene);
        // With activation held, Unity's reported progress stops at 0.9 until activation is
        // allowed, so loading never completes on its own.
        async.allowSceneActivation = false;
        yield return async;
    }

    private IEnumerator StartLoading()
    {
        int displayProgress = 0;
        int toProgress = 0;
        AsyncOperation op = SceneManager.LoadSceneAsync(GameSceneManager.share.NextScene);
        op.allowSceneActivation = false;
        while (displayProgress < 90)
        {
            toProgress = (int)(op.progress * 100);
            while (displayProgress < toProgress)
            {
                ++displayProgress;
                SetLoadingPercentage(displayProgress);
                yield return new WaitForEndOfFrame();
            }
        }

        toProgress = 100;

        op.allowSceneActivation = true;
        while (displayProgress < toProgress)
        {
            ++displayProgress;
            SetLoadingPercentage(displayProgress);
            yield return new WaitForEndOfFrame();
        }

        //loading over
        yield return op;
    }

    private void SetLoadingPercentage(int p)
    {
        processText.text = p.ToString()+"%";
    }
    void Update()
    {
        if(async==null)
            return;

        uint pro;//将异步加载进度转换为百分比形式
        // Below 0.9 the real progress maps to 0–89. At 0.9 or above, the target jumps straight to
        // 100, since 0.9 is the ceiling while activation is held.
        if (async.progress < 0.9f)
        {
            pro = (uint)(async.progress * 100);
        }
        else
        {
            pro = 100;
        }

        // Counting one point per frame smooths jumps. If progress reads 0.45, the text climbs 1%,
        // 2% … up to 45% over 45 frames.
        if (_nowprocess < pro)
        {
            _nowprocess++;
        }
        SetLoadingPercentage(_nowprocess);

        if (_nowprocess == 100)
        {
            // `_isOver` is set only by LoadingOver, which activates the scene itself.
            if (!_isOver)
                async.allowSceneActivation = true;
        }
    }
    void LoadingOver()
    {
        _isOver = true;
        StartCoroutine(Over());
    }
    IEnumerator Over()
    {
        async.allowSceneActivation = true;
        yield return async;
    }
}
