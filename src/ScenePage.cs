/*
 * A two-sided scene card that flips between front and back by rotating around Y. It reports its
 * index to one listener when its front is clicked.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScenePage : MonoBehaviour,IPointerClickHandler
{
    public GameObject _frontSide;
    public GameObject _backSide;

    public Image _titleImage;
    public Image _frontImage;
    public Image _moneyImage1;
    public Image _moneyImage2;
    public Text _moneyCountText;
    public Text _payText;
    public Text _onlineText;
    public Image _backImage;
    public Text _backDescText;
    public Text _backPrizeText;

    /// <summary>
    /// The three sprite arrays are indexed by the same page index, so each needs an entry for every
    /// index passed to InitPage.
    /// </summary>
    public Sprite[] _titleSprites;
    public Sprite[] _frontSprites;
    public Sprite[] _backSprites;

    private int _index;

    private System.Action<int> _clickListener;

    /// <summary>
    /// A click while the back is showing only flips the card to the front and does not notify the
    /// listener.
    /// </summary>
    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        if (_backSide.activeSelf)
        {
            TurnToFront();
            return;
        }
        OnClick(this.gameObject); 
    }

    void OnClick(GameObject obj)
    {
        // With no listener registered, clicks on the front do nothing.
        if (_clickListener == null)
            return;

        _clickListener(_index);
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// fee goes to the pay label; prize fills both the front and the back money labels.
    /// </summary>
    public void InitPage(int index, int fee, int prize, int online,string desc)
    {
        _index = index;

        _titleImage.sprite = _titleSprites[index];
        // Resized to the new sprite's native size, because the title sprites can differ in size.
        _titleImage.SetNativeSize();

        _frontImage.sprite = _frontSprites[index];
        _backImage.sprite = _backSprites[index];

        _moneyCountText.text = prize.ToString("N0");

        _backPrizeText.text = prize.ToString("N0");

        _payText.text = fee.ToString("N0");

        _onlineText.text = online.ToString("N0");

        _backDescText.text = desc;
    }

    public void TurnToBack()
    {
        // Already showing the back, so there is no sound and no flip.
        if (_backSide.activeSelf)
        {
            return;
        }
        GameSoundController.share.PlayJump(0);
        // First turns edge-on to −90° in 0.2 s, swaps the sides while they cannot be seen, then
        // finishes at −180° in another 0.2 s.
        this.transform.DOLocalRotate(new Vector3(0, -90, 0), 0.2f, RotateMode.Fast).OnComplete(() =>
        {
            _frontSide.SetActive(false);
            _backSide.SetActive(true);
            // −180° leaves the back side facing the viewer.
            this.transform.DOLocalRotate(new Vector3(0, -180, 0), 0.2f, RotateMode.Fast);
        });
    }
    public void TurnToFront()
    {
        if (_frontSide.activeSelf)
        {
            return;
        }
        GameSoundController.share.PlayJump(1);
        // Mirrors TurnToBack, but ends at 0° so the front faces the viewer.
        this.transform.DOLocalRotate(new Vector3(0, -90, 0), 0.2f, RotateMode.Fast).OnComplete(() =>
        {
            _frontSide.SetActive(true);
            _backSide.SetActive(false);
            this.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.2f, RotateMode.Fast);
        });
    }

    public void AddClickListener(System.Action<int> listener)
    {
        // Replaces any earlier listener; only one is kept at a time.
        _clickListener = listener;
    }
}
