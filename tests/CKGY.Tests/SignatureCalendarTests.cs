/*
 * Tests the signature pad opened from the contract dialog, and the calendar dialog opened by a
 * scene button. The pad test follows brush size with pointer position, the copy of the canvas into
 * a texture, clearing, and hand-over of that texture. The calendar tests use a 42-cell grid where
 * a day's cell is the 1st's weekday plus the day minus one, with a mask on today and a selection
 * image on the picked day.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SignatureCalendarTests : World
{
    [Fact]
    public void SignaturePadCopiesTheCanvasClearsItAndHandsTheImageToTheContract()
    {
        Scenes.AddScene("sign", "SignDialog:SignDialog", "imgQianMing:RawImage btnQianMing:Button");
        Scenes.AddPrefab("QianMing/QianMingDialog", "rawImage:RectTransform,RawImage btnQueRen:Button btnQuXiao:Button btnClear:Button");
        Player.LoadFirstScene("sign");
        Click("SignDialog/btnQianMing");
        var pad = UnityEngine.Object.FindObjectOfType<QianMingDialog>();
        // No texture exists until a frame runs with the mouse button held.
        Assert.Null(pad.rawImage.texture);
        Player.SetMouseButton(0, true);
        // brushScale is private, so it is read through reflection.
        var brush = typeof(QianMingDialog).GetField("brushScale", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        pad.rawImage.GetComponent<RectTransform>().sizeDelta = new Vector2(400, 400);
        // On a 400-wide pad, x values of 10, 30 and 190 must give scales 0.16, 0.14 and 0.01, so
        // the brush thins as the pointer moves right.
        foreach (var (x, scale) in new[] { (10, 0.16f), (30, 0.14f), (190, 0.01f) })
        {
            Player.mousePosition = new Vector3(x, 10, 0);
            Player.Frame();
            Assert.Equal(scale, (float)brush.GetValue(pad), 4);
        }
        var image = Assert.IsType<Texture2D>(pad.rawImage.texture);
        // The copied canvas starts white.
        Assert.Equal(Color.white, image.GetPixel(5, 5));
        GL.Clear(false, true, Color.black); // ink on the canvas: the stand-in draws no strokes
        Player.Frame();
        // Each frame with the button down copies the canvas into the same texture, so the black
        // clear now shows at pixel (5,5).
        Assert.Equal(Color.black, image.GetPixel(5, 5));
        pad.btnClear.onClick.Invoke();
        Player.SetMouseButton(0, false);
        Player.Frame();
        // Clear resets the texture to white, even after the button is released.
        Assert.Equal(Color.white, image.GetPixel(5, 5));
        pad.btnQueRen.onClick.Invoke();
        Player.Frame();
        // Confirming hands the very same Texture2D to the contract dialog and destroys the pad.
        Assert.Same(image, Find<SignDialog>("SignDialog").imgQianMing.texture);
        Assert.True(pad == null);
    }

    [Fact]
    public void CalendarButtonOpensTheMonthWithTodayMarkedAndConfirmLogsThePickedDay()
    {
        CalendarDialog cal = OpenCalendar();
        DateTime now = DateTime.Now;
        Assert.Equal(now.Year + "/" + now.Month, cal.txtYear.text + "/" + cal.txtMonth.text);
        // DayOfWeek counts from Sunday as 0, so this is the column of the 1st, and today's cell is
        // first + day - 1.
        int first = (int)new DateTime(now.Year, now.Month, 1).DayOfWeek;
        Assert.Equal(new[] { first + now.Day - 1 }, Enumerable.Range(0, 42).Where(i => Cell(cal, i).maskImg.activeInHierarchy));
        cal.btnAddYear.onClick.Invoke();
        Assert.Equal((now.Year + 1).ToString(), cal.txtYear.text);
        // A month a year ahead does not contain today, so no mask shows.
        Assert.DoesNotContain(Enumerable.Range(0, 42), i => Cell(cal, i).maskImg.activeInHierarchy);
        cal.btnSubYear.onClick.Invoke();
        Assert.Equal(now.Year.ToString(), cal.txtYear.text);
        Player.Click(Cell(cal, first).gameObject);
        Assert.Equal(new[] { first }, Enumerable.Range(0, 42).Where(i => Cell(cal, i).selImg.activeSelf));
        // Selecting the 1st leaves today's mask in place.
        Assert.True(Cell(cal, first + now.Day - 1).maskImg.activeSelf);
        var logs = new List<string>();
        Application.LogCallback log = (msg, trace, type) => logs.Add(msg);
        Application.logMessageReceived += log;
        cal.btnQueDing.onClick.Invoke();
        Application.logMessageReceived -= log;
        // Confirming logs the picked date in DateTime's default string form.
        Assert.Contains(new DateTime(now.Year, now.Month, 1).ToString(), logs);
    }

    [Fact]
    public void CalendarHidesCellsOutsideTheMonthWrapsTheYearAndClampsTheDay()
    {
        CalendarDialog cal = OpenCalendar();
        int year = DateTime.Now.Year;
        // Stepping back once per elapsed month lands on December of the previous year.
        for (int m = DateTime.Now.Month; m >= 1; m--)
        {
            cal.btnSubMonth.onClick.Invoke();
        }
        Assert.Equal((year - 1) + "/12", cal.txtYear.text + "/" + cal.txtMonth.text);
        int first = (int)new DateTime(year - 1, 12, 1).DayOfWeek;
        // December has 31 days, so exactly cells first to first + 30 are shown and the rest are
        // hidden.
        Assert.Equal(Enumerable.Range(first, 31), Enumerable.Range(0, 42).Where(i => Cell(cal, i).gameObject.activeSelf));
        Assert.Equal("1", Cell(cal, first).txtDay.text);
        Player.Frame();
        // Day 31 is picked, then four steps reach April. The day is kept across months and clamped
        // to April's 30.
        Player.Click(Cell(cal, first + 30).gameObject);
        for (int i = 0; i < 4; i++)
        {
            cal.btnAddMonth.onClick.Invoke();
        }
        Assert.Equal(year + "/4", cal.txtYear.text + "/" + cal.txtMonth.text);
        Assert.Equal(new DateTime(year, 4, 30), CalendarDialog.GetSelectDate());
        // The today mask shows only if the current month is April.
        Assert.Equal(DateTime.Now.Month == 4, Enumerable.Range(0, 42).Any(i => Cell(cal, i).maskImg.activeInHierarchy));
        cal.btnClose.onClick.Invoke();
        Player.Frame();
        Assert.True(cal == null);
    }

    static CalendarDialog OpenCalendar()
    {
        // The scene holds a DialogMgr and a NewBehaviourScript whose BTN opens the calendar.
        Player.AddScene("cal", () =>
        {
            Scenes.Tree("DialogMgr:DialogMgr");
            GameObject root = Scenes.Tree("Root:NewBehaviourScript", "BTN:Button");
            root.GetComponent<NewBehaviourScript>().BTN = root.GetComponentInChildren<Button>();
        });
        Scenes.AddPrefab("CalendarDialog", "dayPanel txtYear:Text txtMonth:Text btnClose:Button btnQueDing:Button " +
            "btnSubYear:Button btnAddYear:Button btnSubMonth:Button btnAddMonth:Button");
        // DayItem is the prefab for each of the 42 cells.
        Scenes.AddPrefab("DayItem", "txtDay:Text maskImg selImg");
        Player.LoadFirstScene("cal");
        Player.Frame();
        Click("Root/BTN");
        Player.Frame();
        return UnityEngine.Object.FindObjectOfType<CalendarDialog>();
    }

    static DayItem Cell(CalendarDialog cal, int i)
    {
        // Cells are children of dayPanel in grid order, so the child index is the cell index.
        return cal.dayPanel.GetChild(i).GetComponent<DayItem>();
    }
}
