/*
 * Shows a level's name, short target label and a "progress/target" counter; InitWithLevel must run
 * before RefreshTarget, which reads the stored profile.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelTargetPanel : MonoBehaviour
{
    public Text levelNameText;//Level Name
    public Text levelTargetDesText;//Level TargetDes
    public Text levelTargetText;//Level Target
    LevelProfile _pf;
    public void InitWithLevel(LevelProfile pf)
    {
        _pf = pf;
        levelNameText.text = "Stage "+pf.id;
        levelTargetDesText.text = pf.Desc();
        RefreshTarget(0);
    }
    public void RefreshTarget(int t)
    {
        // For example, t = 3 and target 10 displays a coloured "3" followed by "/10".
        levelTargetText.text = "<color=#fadd07>" + t + "</color>" + "/" + _pf.target;
    }
}
