/*
 * Shows a month calendar as a fixed 6-by-7 grid of pooled DayItem cells and keeps one selected
 * date. Start builds the 42 cells once, sets the date to today and draws the month. The year and
 * month buttons change the static year and month and then redraw through UpdateView. A clicked
 * DayItem calls SelectDay to record its day. Because year, month and day are static, GetSelectDate
 * needs no instance and every dialog shares one date; the confirm button only logs it.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

public class CalendarDialog : UIDialogBase
{

    public Transform dayPanel;

    /// <summary>
    /// Holds the 42 cells in row-major order, so index i sits at row i / 7 and column i % 7;
    /// UpdateView depends on this order.
    /// </summary>
    private List<DayItem> dayList;

    public Text txtYear;
    public Text txtMonth;
    public Button btnClose, btnQueDing, btnSubYear, btnAddYear, btnSubMonth, btnAddMonth;

    public override void OnClick(Button btn)
    {
        base.OnClick(btn);
        if (btn.Equals(btnClose))
        {
            OnBackPressed();
        }
        else if (btn.Equals(btnQueDing))
        {
            Debug.Log(GetSelectDate());
        }
        else if (btn.Equals(btnSubYear))
        {
            SubYear();
        }
        else if (btn.Equals(btnAddYear))
        {
            AddYear();
        }
        else if (btn.Equals(btnSubMonth))
        {
            SubMonth();
        }
        else if (btn.Equals(btnAddMonth))
        {
            AddMonth();
        }
    }

    /// <summary>
    /// These are static so the static GetSelectDate can read them, and they keep their values
    /// between dialogs until Start resets them to today.
    /// </summary>
    private static int year;
    private static int month;
    private static int day;

    void Start()
    {
        // The list must exist before InitUI fills it, and the date must be set before UpdateView
        // reads it.
        dayList = new List<DayItem>();
        InitUI();
        year = DateTime.Now.Year;
        month = DateTime.Now.Month;
        day = DateTime.Now.Day;
        UpdateView();
    }

    private void InitUI()
    {
        // Six rows cover the worst case: a 31-day month that starts in column 6 needs 6 + 31 = 37
        // cells.
        for (int y = 0; y < 6; y++)
        {
            for (int x = 0; x < 7; x++)
            {
                DayItem item = CreateItem();
                item.SetPosition(x, y);
                dayList.Add(item);
            }
        }

    }

    //更新日历显示
    void UpdateView()
    {
        int days = DaysFromMonth(year, month);//获取当月的天数
        // The DayOfWeek cast gives 0 for Sunday through 6 for Saturday, so weeks start on Sunday
        // and this value is the column of day 1.
        int firstDayColumn = (int)WeekFromDay(year, month);//获取当月第一天是星期几
        txtYear.text = year.ToString();
        txtMonth.text = month.ToString();

        for (int i = 0; i < dayList.Count; i++)
        {
            // With firstDayColumn 3 and 30 days, cells 0–2 and 33–41 are hidden.
            if (i < firstDayColumn || (i >= (firstDayColumn + days)))
            {
                dayList[i].Hide();
                continue;
            }
            // The cell index minus the offset gives the day number: with firstDayColumn 3, cell 3
            // shows 1 and cell 32 shows 30.
            dayList[i].SetDay(i - firstDayColumn + 1);
            // Clears both highlights, so a selection made in another month does not stay on this
            // cell.
            dayList[i].NoSelect();

            // Only the real today gets the mask highlight, and only when the shown year and month
            // match the clock.
            if ((i - firstDayColumn + 1) == DateTime.Now.Day)
            {
                if (year == DateTime.Now.Year)
                {
                    if (month == DateTime.Now.Month)
                    {
                        dayList[i].Selected();
                    }
                }
            }

            dayList[i].Show();

        }
    }

    //切换到1号的星期索引

    private DayOfWeek WeekFromDay(int _year, int _month)
    {
        // Builds a year/month/1 string for the first of the month and parses it back into a date.
        string dateStr = _year + "/" + _month + "/" + 1;
        DateTime time = DateTime.Parse(dateStr);
        return time.DayOfWeek;
    }

    private void SubYear()
    {
        year--;
        UpdateView();
    }

    private void AddYear()
    {
        year++;
        UpdateView();
    }

    //减月份
    void SubMonth()
    {
        // Going back from January wraps to December of the previous year, for example 2024/1
        // becomes 2023/12.
        month--;
        if (month < 1)
        {
            month = 12;
            year -= 1;
        }
        UpdateView();
    }

    //加月份
    void AddMonth()
    {
        // Going forward from December wraps to January of the next year.
        month++;
        if (month > 12)
        {
            month = 1;
            year += 1;
        }
        UpdateView();
    }

    public void SelectDay(DayItem _item)
    {
        // The day is read back from the number SetDay wrote into the cell; year and month are not
        // changed here, and only selImg is toggled while the today mask stays as it is.
        day = int.Parse(_item.txtDay.text);
        for (int i = 0; i < dayList.Count; i++)
        {
            if (dayList[i] == _item)
            {
                dayList[i].selImg.SetActive(true);
            }
            else
            {
                dayList[i].selImg.SetActive(false);
            }
        }
    }

    //数字转中文
    private string DayToString(int _index)
    {
        string str = "";

        switch (_index)
        {
            case 1:
                str = "一";
                break;

            case 2:
                str = "二";
                break;

            case 3:
                str = "三";
                break;

            case 4:
                str = "四";
                break;

            case 5:
                str = "五";
                break;

            case 6:
                str = "六";
                break;

            case 7:
                str = "七";
                break;

            case 8:
                str = "八";
                break;

            case 9:
                str = "九";
                break;

            case 10:
                str = "十";
                break;
        }
        return str;
    }

    //获取日历中的天数；
    public int DaysFromMonth(int _year, int _month)
    {
        return DateTime.DaysInMonth(_year, _month);
    }

    public DayItem CreateItem()
    {
        DayItem item = null;
        // Takes a DayItem object from the pool, parented to dayPanel. If the object has no DayItem
        // component, one is added by name; a null object gives a null item.
        GameObject gameObject = PPPPool.Create("DayItem", dayPanel, true);

        if (gameObject != null)
        {
            item = gameObject.GetComponent<DayItem>();
            if (item == null)
            {
                item = PPPUIBase.addScript(gameObject, "DayItem") as DayItem;
            }
        }

        return item;
    }

    public static DateTime GetSelectDate()
    {
        // Clamps the stored day to the shown month, because day is kept when the month changes:
        // day 31 with month 2 of 2023 gives 28 February.
        return new DateTime(year, month, Math.Min(day, DateTime.DaysInMonth(year, month)));
    }

}
