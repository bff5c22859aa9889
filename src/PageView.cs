using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pages turned one at a time; OnPageChanged gets the index of the page turned to.
/// </summary>
public class PageView : MonoBehaviour
{
    public Action<int> OnPageChanged;

    private List<GameObject> _pages = new List<GameObject>();
    private int _currentPage;

    public void InitPageWithList(List<GameObject> pages)
    {
        _pages = pages;
    }

    public void SetPage(int index, bool animated)
    {
        _currentPage = index;
    }

    public List<GameObject> GetPageList()
    {
        return _pages;
    }
}
