/*
 * Lets the user pick a building type and then a layout. Each building-type toggle, when switched
 * on, relabels the four layout toggles in arrTogHuXing and shows or hides them. Listeners are
 * attached once in InitializeScene. The layout toggles carry no handler here; they only get the
 * text and visibility set by the building-type toggles. Closing goes through btnClose.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ShouYeLouXingXuanZeDialog : UIDialogBase
{
    public Button btnClose;
    public Toggle[] arrTogLouXing;
    public Toggle[] arrTogHuXing;

    public override void InitializeScene()
    {
        base.InitializeScene();
        for (int i = 0; i < arrTogLouXing.Length; i++)
        {
            // Copies i so each lambda keeps its own index. Without this copy, every listener would
            // see the final value of the loop variable.
            int index = i;
            arrTogLouXing[i].onValueChanged.AddListener((bool isOn) =>
            {
                // Only a toggle being switched on acts. The event fired when a toggle turns off
                // changes nothing.
                if (isOn)
                {
                    // Indexes 0 and 1 show all four layouts, indexes 2 and 3 show only A and B,
                    // and any higher index leaves the toggles as they are. arrTogHuXing must hold
                    // at least four toggles, each with a child named Label that has a Text.
                    if (index == 0)
                    {
                        arrTogHuXing[0].gameObject.SetActive(true);
                        arrTogHuXing[1].gameObject.SetActive(true);
                        arrTogHuXing[2].gameObject.SetActive(true);
                        arrTogHuXing[3].gameObject.SetActive(true);
                        arrTogHuXing[0].transform.Find("Label").GetComponent<Text>().text = "A户型  92㎡";
                        arrTogHuXing[1].transform.Find("Label").GetComponent<Text>().text = "B户型  77㎡";
                        arrTogHuXing[2].transform.Find("Label").GetComponent<Text>().text = "C户型  104㎡";
                        arrTogHuXing[3].transform.Find("Label").GetComponent<Text>().text = "D户型  187㎡";
                    }
                    else if (index == 1)
                    {
                        arrTogHuXing[0].gameObject.SetActive(true);
                        arrTogHuXing[1].gameObject.SetActive(true);
                        arrTogHuXing[2].gameObject.SetActive(true);
                        arrTogHuXing[3].gameObject.SetActive(true);
                        arrTogHuXing[0].transform.Find("Label").GetComponent<Text>().text = "A户型  168㎡";
                        arrTogHuXing[1].transform.Find("Label").GetComponent<Text>().text = "B户型  208㎡";
                        arrTogHuXing[2].transform.Find("Label").GetComponent<Text>().text = "C户型  256㎡";
                        arrTogHuXing[3].transform.Find("Label").GetComponent<Text>().text = "D户型  297㎡";
                    }
                    else if (index == 2)
                    {
                        arrTogHuXing[0].gameObject.SetActive(true);
                        arrTogHuXing[1].gameObject.SetActive(true);
                        // Hides C and D. Their labels keep whatever text an earlier selection gave
                        // them.
                        arrTogHuXing[2].gameObject.SetActive(false);
                        arrTogHuXing[3].gameObject.SetActive(false);
                        arrTogHuXing[0].transform.Find("Label").GetComponent<Text>().text = "A户型  268㎡";
                        arrTogHuXing[1].transform.Find("Label").GetComponent<Text>().text = "B户型  308㎡";
                    }
                    else if (index == 3)
                    {
                        arrTogHuXing[0].gameObject.SetActive(true);
                        arrTogHuXing[1].gameObject.SetActive(true);
                        arrTogHuXing[2].gameObject.SetActive(false);
                        arrTogHuXing[3].gameObject.SetActive(false);
                        arrTogHuXing[0].transform.Find("Label").GetComponent<Text>().text = "A户型  368㎡";
                        arrTogHuXing[1].transform.Find("Label").GetComponent<Text>().text = "B户型  408㎡";
                    }
                }
            });
        }
    }

    public override void OnSceneActivated(params object[] sceneData)
    {
        base.OnSceneActivated(sceneData);
    }

    public override void OnClick(Button btn)
    {
        base.OnClick(btn);
        if (btn.Equals(btnClose))
        {
            OnBackPressed();
            return;
        }
    }
}
