using UnityEngine;

/// <summary>Pages of a scroll view: tells when the page centred in PageContainer changes.</summary>
public class ScrollPageController : MonoBehaviour
{
    public delegate void PageChangeHandler(int index);

    public event PageChangeHandler PageChangeEvent;

    public UICenterOnChild PageContainer;

    private int _pageCount;
    private GameObject _page;

    public void ResetPageCount(int count)
    {
        _pageCount = count;
        _page = null;
    }

    void Update()
    {
        GameObject page = PageContainer.centeredObject;
        if (page != _page && page != null && _pageCount > 0 && PageChangeEvent != null)
        {
            PageChangeEvent(Mathf.Min(page.transform.GetSiblingIndex(), _pageCount - 1));
        }
        _page = page;
    }
}
