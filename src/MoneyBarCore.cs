/*
 * Currency and energy bar. Awake locates the shop object under the "Canvas"-tagged object. Update
 * refreshes coins and cash with thousands grouping, shows energy as count/max, and shows a
 * cooldown timer only during cooldown. The Add buttons open the shop on different pages.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class MoneyBarCore : MonoBehaviour {
    public Text _coinText;
    public Text _cashText;
    public Text _energyText;
    public Text _energyCDText;
    public GameObject _shop;
    void Awake()
    {
        // Throws if no object carries the Canvas tag or if it has no child named "Shop".
        _shop = GameObject.FindGameObjectWithTag("Canvas").transform.Find("Shop").gameObject;
    }
    // Use this for initialization
    void Start()
    {
    }
    IEnumerator Timer()
    {
        while (true)
        {
            yield return new WaitForSeconds(Time.timeScale * 0.2f);
            _coinText.text = GlobalData.share.GetUserMoney(MoneyType.Coin).ToString();
            _cashText.text = GlobalData.share.GetUserMoney(MoneyType.Cash).ToString();
        }
    }

    void Update()
    {
        // "N0" adds group separators with no decimals, so 12345 shows as "12,345" in an English
        // culture.
        _coinText.text = GlobalData.share.GetUserMoney(MoneyType.Coin).ToString("N0");
        _cashText.text = GlobalData.share.GetUserMoney(MoneyType.Cash).ToString("N0");
        _energyText.text = EnergyAssistant.share.EnergyCount + "/" + EnergyAssistant.share.energyMax;
        if (EnergyAssistant.share.IsInCD())
        {
            _energyCDText.gameObject.SetActive(true);
            _energyCDText.text = EnergyAssistant.share.GetTimeStr();
        }
        else
            _energyCDText.gameObject.SetActive(false);

    }
    public void AddCoin()
    {
        GameSoundController.share.PlayButton();
        // The shop object must be active before ShopPanel.share is used, since the page request
        // goes through that shared instance.
        _shop.SetActive(true);
        ShopPanel.share.OpenPanel(1);
    }
    public void AddCash()
    {
        GameSoundController.share.PlayButton();
        _shop.SetActive(true);
        ShopPanel.share.OpenPanel(2);
    }
    public void AddEnergy()
    {
        GameSoundController.share.PlayButton();
        _shop.SetActive(true);
        ShopPanel.share.OpenPanel(4);
    }
}
