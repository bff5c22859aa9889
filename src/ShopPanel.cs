/*
 * Holds the shop's sub-panels and opens them through a PanelManager by index; other scripts reach
 * it through the static share set in Awake. _mainIn records whether the shop was entered at its
 * main menu, and Return uses it either to step back to that menu or to close the shop. A recharge
 * plays a coin sound and starts a coroutine that drops fifty coin or cash images from above the
 * panel's center, one per frame. Each image is destroyed when its fall ends.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using UnityEngine.UI;

public class ShopPanel : MonoBehaviour
{
    public static ShopPanel share;
    public PanelManager _menuManager;
    public Animator _mainMenu;
    public Animator _cashPanel;
    public Animator _coinPanel;
    public Animator _ballPanel;
    public Animator _energyPanel;  
    public GameObject _coinPrefab;
    public GameObject _cashPrefab;
    /// <summary>
    /// True only when the shop was opened at index 0; OnDisable clears it.
    /// </summary>
    private bool _mainIn;

    void Awake()
    {
        share = this;
    }

    void OnEnable()
    {
        // Moving to the last sibling draws the shop above its sibling UI every time it opens.
        this.transform.SetAsLastSibling();
    }

    void OnDisable()
    {
        _mainIn = false;
    }

    public void OpenPanel(int index)
    {
        // 0 is main, 1 coins, 2 cash, 3 balls, 4 energy; any other value does nothing.
        switch(index)
        {
            case 0:
                _mainIn = true;
                _menuManager.OpenPanel(_mainMenu);
                break;
            case 1:
                _menuManager.OpenPanel(_coinPanel);
                break;
            case 2:
                _menuManager.OpenPanel(_cashPanel);
                break;
            case 3:
                _menuManager.OpenPanel(_ballPanel);
                break;
            case 4:
                _menuManager.OpenPanel(_energyPanel);
                break;
        }
    }

    public void Return()
    {
        GameSoundController.share.PlayButton();
        // From a sub-panel reached through the main menu, Return goes back to that menu; from the
        // main menu itself, or when the shop was opened straight to a sub-panel, it closes the
        // shop.
        if (_mainIn)
        {
            if (_mainMenu.gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
            else
            {
                _menuManager.OpenPanel(_mainMenu);
            }
        }
        else
        {
            gameObject.SetActive(false);
        }

    }

    public void RechargeEvent(MoneyType type)
    {
        GameSoundController.share.PlayGetCoins();
        if (type == MoneyType.Cash)
        {
            StartCoroutine(RechargeSuccess(_cashPrefab));
        }
        else
        {
            StartCoroutine(RechargeSuccess(_coinPrefab));
        }
    }

    IEnumerator RechargeSuccess(GameObject prefab)
    {
        int awardImgCount = 50;
        float posXRange = Screen.width / 2;
        float posY = Screen.height / 2;

        for (int i = 0; i < awardImgCount; i++)
        {
            GameObject imgAward = Instantiate(prefab);
            imgAward.transform.SetParent(transform, false);
            // Each image starts at a random x within half the screen width either side of the
            // center, and half the screen height above it.
            float initPosX = Random.Range(-posXRange, posXRange);
            imgAward.transform.localPosition = new Vector3(initPosX, posY, 0);

            float time = Random.Range(0.3f, 0.8f);

            float targetY = -10f;
            // Each image falls to world y -10 over 0.3 to 0.8 s, speeding up, and is destroyed
            // when it arrives.
            imgAward.GetComponent<Image>().rectTransform.DOMoveY(targetY, time).SetEase(Ease.InQuad).OnComplete(() =>
            {
                Destroy(imgAward);
            });
            // Yielding once per pass spawns one image per frame, spreading the fifty over fifty
            // frames.
            yield return null;
        }
    }
}
