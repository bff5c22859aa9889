// Stands in for the cross-promotion SDK: nothing is shown; each showing is counted for the host to
// read.
using UnityEngine;

public class CrossPromotion : MonoBehaviour
{
    public int timesShown;

    public void showCrossPromotionAfterLoading()
    {
        timesShown++;
    }
}
