/*
 * A flippable card for one classic scene. Clicking the back flips the card to its front; clicking
 * the front opens the match panel with the card's index. Each flip is two 0.2-second DOTween
 * rotations, and the sides are swapped at -90 degrees, where the card is edge-on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class ClassicScenePage : MonoBehaviour, IPointerClickHandler
{
    private PanelManager menuMgr;
    private Animator matchPage;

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
    public Sprite[] _titleSprites;
    public Sprite[] _frontSprites;
    public Sprite[] _backSprites;

    private int _index;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (_backSide.activeSelf)
        {
            TurnToFront();
            return;
        }
        OnClick(gameObject);
    }

    void OnClick(GameObject obj)
    {
        // The panels are looked up in Start, so clicks that arrive before Start, or when the
        // lookup finds nothing, are ignored.
        if (menuMgr == null || matchPage == null)
            return;
        menuMgr.OpenPanel(matchPage);
        matchPage.GetComponent<ClassicMatchPanel>().SetIndex(_index);
    }

    void Start()
    {
        // Expects objects named "Canvas", "MenuManager" and "Classic_Match". If one is missing,
        // the chained member access throws.
        var canvas = GameObject.Find("Canvas");
        menuMgr = canvas.transform.Find("MenuManager").gameObject.GetComponent<PanelManager>();
        matchPage = canvas.transform.Find("Classic_Match").gameObject.GetComponent<Animator>();
    }

    public void InitPage(int index)
    {
        _index = index;
        // index must be valid for all three sprite arrays.
        _titleImage.sprite = _titleSprites[index];
        _titleImage.SetNativeSize();
        _frontImage.sprite = _frontSprites[index];
        _backImage.sprite = _backSprites[index];
    }

    public void TurnToBack()
    {
        // Does nothing if the back is already showing; TurnToFront has the same guard for the
        // front.
        if (_backSide.activeSelf)
            return;
        transform.DOLocalRotate(new Vector3(0, -90, 0), 0.2f, RotateMode.Fast).OnComplete(() => {
            _frontSide.SetActive(false);
            _backSide.SetActive(true);
            transform.DOLocalRotate(new Vector3(0, -180, 0), 0.2f, RotateMode.Fast);
        });
    }

    public void TurnToFront()
    {
        if (_frontSide.activeSelf)
            return;
        transform.DOLocalRotate(new Vector3(0, -90, 0), 0.2f, RotateMode.Fast).OnComplete(() => {
            _frontSide.SetActive(true);
            _backSide.SetActive(false);
            transform.DOLocalRotate(new Vector3(0, 0, 0), 0.2f, RotateMode.Fast);
        });
    }
}
