/*
 * At start, creates one shop item under this object for the coin product in the Purchase list and
 * links it to the ads manager found on adsObject.
 */
using UnityEngine;

public class CoinStore : MonoBehaviour
{
    MyAdsManager myAdsManager;

    public GameObject adsObject;
    public GameObject _itemPrefab;

    void Start()
    {
        myAdsManager = adsObject.GetComponent<MyAdsManager>();

        if (Purchase.all.Count > 0)
        {
            // The loop covers index 6 only, so Purchase.all needs at least seven entries whenever
            // it is not empty. That entry is skipped unless its type is Coin.
            for (var i = 6; i <= 6; i++)
            {
                var product = Purchase.all[i];
                if (product.type != MoneyType.Coin)
                    continue;

                var itemobject = Instantiate(_itemPrefab);
                itemobject.transform.SetParent(transform);
                itemobject.transform.localPosition = Vector3.zero;
                // Position and scale are reset after reparenting so the item sits at its parent's
                // origin at unit scale.
                itemobject.transform.localScale = Vector3.one;

                var item = itemobject.GetComponent<PurchaseItem>();
                item.InitItem(product, myAdsManager);
            }
        }
    }
}
