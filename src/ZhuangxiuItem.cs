/*
 * Click handler that first hides both brand items and then shows at most one of them, chosen by
 * the name of the object under the pointer.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ZhuangxiuItem : MonoBehaviour, IPointerClickHandler
{
    public GameObject ZhuangxiuPingPaiItem;
    public GameObject ZhuangxiuPingPaiItem2;

    public void OnPointerClick(PointerEventData eventData)
    {
        ZhuangxiuPingPaiItem.SetActive(false);
        ZhuangxiuPingPaiItem2.SetActive(false);

        // pointerEnter is the object the pointer is over, so a click on a child of imgChuang has a
        // different name and leaves both items hidden.
        if (eventData.pointerEnter.name.Equals("imgChuang"))
        {
            ZhuangxiuPingPaiItem.SetActive(true);
        }
        if (eventData.pointerEnter.name.Equals("imgKongTiao"))
        {
            ZhuangxiuPingPaiItem2.SetActive(true);
        }
    }
}
