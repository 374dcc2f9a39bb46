using UnityEngine;
using DG.Tweening;

/// <summary>
/// The map's paged scroll: each child of content is one page, pageWidth wide.
/// </summary>
public class PageView : MonoBehaviour
{
    public RectTransform content;
    public float pageWidth = 1920f;
    public int CurPage;

    public void ScrollToPage(int page)
    {
        CurPage = page;
        content.DOAnchorPos(new Vector2(-page * pageWidth, content.anchoredPosition.y), 0.3f).SetEase(Ease.OutSine);
    }
}
