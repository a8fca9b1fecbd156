/*
 * One calendar cell: it places itself on a 41-unit grid, shows its day number and two highlight
 * images, and passes clicks to the CalendarDialog it looks up in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DayItem : PPPUIBase, IPointerClickHandler
{
    private float xOffset = -125;

    private float yOffset = 103;

    private float spacing = 41;
    public Text txtDay;
    public GameObject maskImg, selImg;
    private CalendarDialog calendar;
    void Start()
    {
        calendar = GameObject.FindObjectOfType<CalendarDialog>();
    }
    //设置日期
    public void SetDay(int _day)
    {
        txtDay.text = _day.ToString();
    }

    //显示组件
    public void Show()
    {
        this.gameObject.SetActive(true);
    }

    //隐藏组件
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    //设置坐标
    public void SetPosition(int _columnIndex, int _rowIndex)
    {
        // Column 0, row 0 sits at (-125, 103); column 6, row 5 sits at (-125 + 246, 103 - 205) =
        // (121, -102).
        this.transform.localPosition = new Vector3(xOffset + _columnIndex * spacing, yOffset - _rowIndex * spacing);
    }

    //设置选中状态
    public void Selected()
    {
        // maskImg marks today, while selImg marks the user's choice and is switched by
        // CalendarDialog.SelectDay.
        maskImg.SetActive(true);
    }

    public void NoSelect()
    {
        maskImg.SetActive(false);
        selImg.SetActive(false);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        calendar.SelectDay(this);
    }
}
