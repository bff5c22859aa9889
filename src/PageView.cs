using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Pages turned one at a time; OnPageChanged gets the index of the page turned to.
/// The pages are laid under it and only the current one is shown; a horizontal swipe turns to the
/// next page (to the left) or the previous one (to the right).
/// </summary>
public class PageView : MonoBehaviour, IEndDragHandler
{
    public Action<int> OnPageChanged;
    // Horizontal pixels a swipe must cover to turn the page.
    public float _swipeDistance = 100;

    private List<GameObject> _pages = new List<GameObject>();
    private int _currentPage;

    public void InitPageWithList(List<GameObject> pages)
    {
        _pages = pages;
        foreach (var page in _pages)
            page.transform.SetParent(transform, false);
    }

    public void SetPage(int index, bool animated)
    {
        _currentPage = Mathf.Clamp(index, 0, _pages.Count - 1);
        for (int i = 0; i < _pages.Count; i++)
            _pages[i].SetActive(i == _currentPage);
        if (OnPageChanged != null)
            OnPageChanged(_currentPage);
    }

    public List<GameObject> GetPageList()
    {
        return _pages;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        Vector2 move = eventData.position - eventData.pressPosition;
        if (Mathf.Abs(move.x) < _swipeDistance || Mathf.Abs(move.x) < Mathf.Abs(move.y))
            return;
        SetPage(_currentPage + (move.x < 0 ? 1 : -1), true);
    }
}
