/*
 * On every enable, shows _titleSprite in _titleImage at the sprite's native size.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopTitle : MonoBehaviour {
    public Image _titleImage;
    public Sprite _titleSprite;

    void OnEnable()
    {
        _titleImage.sprite = _titleSprite;
        _titleImage.SetNativeSize();
    }

}
