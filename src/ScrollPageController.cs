using UnityEngine;

/// <summary>Pages of a scroll view: tells when the page centred in PageContainer changes; the arrows' buttons turn the pages.</summary>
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

    /// <summary>The right arrow's button: centres the next page.</summary>
    void NextPage()
    {
        Turn(1);
    }

    /// <summary>The left arrow's button: centres the previous page.</summary>
    void PreviousPage()
    {
        Turn(-1);
    }

    void Turn(int step)
    {
        GameObject page = PageContainer.centeredObject;
        if (page != null)
        {
            PageContainer.SetCurrentSel(Mathf.Clamp(page.transform.GetSiblingIndex() + step, 0, _pageCount - 1));
        }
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
