/*
 * Builds collapsible sections from four children under Viewport/Content. Each child's btnXiala
 * button toggles its own section. A section counts as open when the first item in its inner
 * content is active. A toggle switches every item in the section and sets the section height to 40
 * (closed) or 240 (open).
 */
using UnityEngine;
using UnityEngine.UI;

public class ZhuangXiuDialog : MonoBehaviour
{
    #region 组件

    public GameObject objJiaju;
    public GameObject objJiadian;
    public GameObject objyinzhuang;
    public GameObject objruanzhuang;
    #endregion
    // Start is called before the first frame update
    void Start()
    {
        // These paths must match the hierarchy exactly; a missing object makes Find return null
        // and the .gameObject access throw.
        objJiaju = transform.Find("Viewport/Content/objJiaju").gameObject;
        objJiadian = transform.Find("Viewport/Content/objJiadian").gameObject;
        objyinzhuang = transform.Find("Viewport/Content/objyinzhuang").gameObject;
        objruanzhuang = transform.Find("Viewport/Content/objruanzhuang").gameObject;
        objJiaju.transform.Find("btnXiala").GetComponent<Button>().onClick.AddListener(() =>
        {
            OnClickXiala(objJiaju);
        });
        objJiadian.transform.Find("btnXiala").GetComponent<Button>().onClick.AddListener(() =>
        {
            OnClickXiala(objJiadian);
        });
        objyinzhuang.transform.Find("btnXiala").GetComponent<Button>().onClick.AddListener(() =>
        {
            OnClickXiala(objyinzhuang);
        });
        objruanzhuang.transform.Find("btnXiala").GetComponent<Button>().onClick.AddListener(() =>
        {
            OnClickXiala(objruanzhuang);
        });
    }
    private void OnClickXiala(GameObject obj) 
    {   // 是否已经打开
        // An empty inner content counts as closed, so its first click sets the height to 240 even
        // though there are no items to show.
        bool isOpened = false;
        Transform trans = obj.transform.Find("Viewport/Content");
        if (trans.childCount > 0)
        {
            isOpened = trans.GetChild(0).gameObject.activeSelf;
        }   // 开或关
        // All items follow the first item's state. If item 0 is active and item 1 is not, one
        // click hides both and collapses the section to 40.
        for (int i = 0; i < trans.childCount; i++)
            trans.GetChild(i).gameObject.SetActive(!isOpened);       
        if (isOpened)
        {
            // 缩小
            obj.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 40);
        }
        else
        {
            // 最大
            obj.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 240);
        }
    }
}
