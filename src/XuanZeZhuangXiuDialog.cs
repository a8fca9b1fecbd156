/*
 * Lets the user preview decoration choices on a 3D model whose Transform arrives on activation.
 * Type toggle 0 shows the color toggles and any other type hides them. Each color toggle swaps the
 * texture on one floor child of that Transform through PPP.changeTieTu. Listeners are attached in
 * InitializeScene but read tra only when they fire, so they act on the Transform from the latest
 * activation.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class XuanZeZhuangXiuDialog : UIDialogBase
{
    public Button btnClose;

    public Toggle[] arrTogStyle;
    public Toggle[] arrTogType;
    public Toggle[] arrTogColor;

    /// <summary>
    /// Set from sceneData[0] on each activation, and it must be set before any color toggle is
    /// switched on.
    /// </summary>
    public Transform tra;

    public override void InitializeScene()
    {
        base.InitializeScene();
        for (int i = 0; i < arrTogStyle.Length; i++)
        {
            arrTogStyle[i].onValueChanged.AddListener((bool isOn) => {
            });
        }

        for (int i = 0; i < arrTogType.Length; i++)
        {
            int index = i;
            arrTogType[i].onValueChanged.AddListener((bool isOn) => {
                if (isOn)
                {
                    if (index == 0)
                    {
                        for (int j = 0; j < arrTogColor.Length; j++)
                        {
                            arrTogColor[j].gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        for (int j = 0; j < arrTogColor.Length; j++)
                        {
                            arrTogColor[j].gameObject.SetActive(false);
                        }
                    }
                }
            });
        }

        for (int i = 0; i < arrTogColor.Length; i++)
        {
            // Copies i so each listener keeps its own index.
            int index = i;
            arrTogColor[i].onValueChanged.AddListener((bool isOn) => {
                if (isOn)
                {
                    // Indexes 0 to 3 map to diban1, diban2, dizhuan1 and dizhuan2 under Image3D,
                    // and other indexes do nothing. The child path must exist under tra, or Find
                    // returns null.
                    if (index == 0)
                    {
                        PPP.changeTieTu(tra.Find("CZ_RCGY_Manyou_17_22_PZ_Dimian/_rishi_01_floor:pC").gameObject, "Image3D/diban1", 0);
                    }
                    else if (index == 1)
                    {
                        PPP.changeTieTu(tra.Find("CZ_RCGY_Manyou_17_22_PZ_Dimian/_rishi_01_floor:pC").gameObject, "Image3D/diban2", 0);
                    }
                    else if (index == 2)
                    {
                        PPP.changeTieTu(tra.Find("CZ_RCGY_Manyou_17_22_PZ_Dimian/_rishi_01_floor:pC").gameObject, "Image3D/dizhuan1", 0);
                    }
                    else if (index == 3)
                    {
                        PPP.changeTieTu(tra.Find("CZ_RCGY_Manyou_17_22_PZ_Dimian/_rishi_01_floor:pC").gameObject, "Image3D/dizhuan2", 0);
                    }
                }
            });
        }
    }

    public override void OnSceneActivated(params object[] sceneData)
    {
        base.OnSceneActivated(sceneData);
        // Only the first argument is read. It is cast with as, so anything that is not a Transform
        // yields null.
        tra = sceneData[0] as Transform;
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
