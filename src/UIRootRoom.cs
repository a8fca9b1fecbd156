/*
 * Builds the room screen: it lists one button per distinct layout (strHuXing) found on the lowest
 * two floors of the current house type, and shows the chosen layout's price range, details, 3D
 * model and amenity marks. Start builds the list from DATA_DEFINE.listData and may pick a default
 * room; onClickStyleSelect refreshes the panel and also stores the choice in
 * DATA_DEFINE.dataHouse.strHuXing. Both rely on Model, which Start looks up before any selection
 * can happen.
 */
using CKGY.Models;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIRootRoom : UIRootBase
{
    public Button btnReturn;
    public Button btnBack;
    public Button btnLouCen;
    public Button btnOpenGSJJ;

    public VerticalLayoutGroup layHuXing;
    public Text txtPrice;
    public Text txtHuXingDetail;
    public Text txtMianJi;
    public Text txtStyle;
    public GameObject Model;

    public Image imgSheShi;
    public Image imgWuXian;
    public Image imgDianShi;
    public Image imgKongTiao;
    public Image imgBingXiang;
    public Image imgXiShu;
    public Image imgMuYu;
    public Image imgCeSuo;
    public Image imgChuiFengJi;
    public Image imgTuoXie;
    public Image imgReShuiHu;
    public Image imgChuFang;

    public void Start()
    {
        uint _min, _max;
        // Clears items left from a previous build before new ones are added.
        PPPPool.RecycleChilds(layHuXing.gameObject);
        DATA_DEFINE.getMinMaxLouCeng(DATA_DEFINE.dataHouse.strType, out _min, out _max);

        // Looked up before the loop because onClickStyleSelect, which may run inside it, switches
        // Model's children.
        Model = GameObject.Find("Model");
        List<string> list = new List<string>();
        for (int i = 0; i < DATA_DEFINE.listData.Count; i++)
        {
            //1楼或者2楼
            if (DATA_DEFINE.listData[i].dwLouCeng == _min || DATA_DEFINE.listData[i].dwLouCeng == _min + 1)
            {
                if (!list.Contains(DATA_DEFINE.listData[i].strHuXing))
                {
                    GameObject obj = PPPPool.Create("Prefabs2D/ItemHuXing", layHuXing.transform, true);
                    ItemHuXing itemHuXing = obj.GetComponent<ItemHuXing>();
                    if (itemHuXing == null)
                    {
                        // Adds the script when the pooled prefab does not carry it.
                        itemHuXing = PPPUIBase.addScript(obj, "ItemHuXing") as ItemHuXing;
                    }
                    itemHuXing.txtHuXing.text = DATA_DEFINE.listData[i].strHuXing;
                    itemHuXing.info = DATA_DEFINE.listData[i];

                    Button btn = itemHuXing.GetComponent<Button>();
                    // Clears any listener already on the button, so a click selects only this
                    // item's room.
                    btn.onClick.RemoveAllListeners();
                    // itemHuXing is declared inside the loop, so each button captures its own
                    // item.
                    btn.onClick.AddListener(() => { onClickStyleSelect(itemHuXing.info); });

                    // The default is room 1 on the lowest floor, but only if it is the first room
                    // seen with its layout; otherwise no layout is selected at start.
                    if (DATA_DEFINE.listData[i].dwLouCeng == _min && DATA_DEFINE.listData[i].dwShiHao == 1)
                    {
                        onClickStyleSelect(itemHuXing.info);
                    }

                    list.Add(DATA_DEFINE.listData[i].strHuXing);
                }
            }
        }

        PPPCameraControlCenter.Create(Camera.main, Model.transform, 1, 70, 20, 85, 15, false);
    }

    public override void OnClick(Button btn)
    {
        base.OnClick(btn);
        if (btn.Equals(btnReturn))
        {
            // Loads directly, not through SceneLoading, so the history is not pushed and
            // strCurrentSceneName is not updated.
            SceneManager.LoadScene("xiaoquScene");
            return;
        }

        //返回楼盘室内
        if (btn.Equals(btnBack))
        {
            SceneLoading.backScene();
            return;
        }

        if (btn.Equals(btnLouCen))
        {
            DialogMgr.instance.PushDialogImmediately("Prefabs2D/LouCengXuanZeDialog");
            return;
        }

        if (btn.Equals(btnOpenGSJJ))
        {
            DialogMgr.instance.PushDialogImmediately("Prefabs2D/GongSiJianJieDialog");
            return;
        }
    }

    public void onClickStyleSelect(Room info)
    {
        // Starting from decimal.MaxValue and 0, any match replaces both: prices 120, 90 and 150
        // give "¥90 ~ 150".
        decimal _min = decimal.MaxValue;
        decimal _max = 0;
        for (int i = 0; i < DATA_DEFINE.listData.Count; i++)
        {
            Room _info = DATA_DEFINE.listData[i];
            if (_info.strHuXing.Equals(info.strHuXing))
            {
                if (_info.dPrice < _min)
                {
                    _min = _info.dPrice;
                }
                if (_info.dPrice > _max)
                {
                    _max = _info.dPrice;
                }
            }
        }
        txtPrice.text = "¥" + _min + " ~ " + _max;
        txtHuXingDetail.text = info.strHuXingDetail;
        txtMianJi.text = info.dMianJi + "㎡";
        txtStyle.text = info.strStyle;
        DATA_DEFINE.dataHouse.strHuXing = info.strHuXing;
        // All type models are hidden first, so only the selected type and layout stay visible.
        for (int i = 0; i < Model.transform.childCount; i++)
        {
            Model.transform.GetChild(i).gameObject.SetActive(false);
        }
        Model.transform.Find(info.strType).gameObject.SetActive(true);
        for (int i = 0; i < Model.transform.Find(info.strType).childCount; i++)
        {
            Model.transform.Find(info.strType).GetChild(i).gameObject.SetActive(false);
        }
        // The layout model is shown only if a child with that name exists, and it is placed at the
        // world origin.
        if (Model.transform.Find(info.strType).Find(info.strHuXing) != null)
        {
            Model.transform.Find(info.strType).Find(info.strHuXing).gameObject.SetActive(true);
            Model.transform.Find(info.strType).Find(info.strHuXing).position = Vector3.zero;
        }
        // Each image's first child is shown when the amenity is missing: isWuXian false makes
        // imgWuXian's child visible.
        imgWuXian.transform.GetChild(0).gameObject.SetActive(!info.isWuXian);
        imgDianShi.transform.GetChild(0).gameObject.SetActive(!info.isDianShi);
        imgKongTiao.transform.GetChild(0).gameObject.SetActive(!info.isKongTiao);
        imgBingXiang.transform.GetChild(0).gameObject.SetActive(!info.isBingXiang);
        imgXiShu.transform.GetChild(0).gameObject.SetActive(!info.isXiShu);
        imgMuYu.transform.GetChild(0).gameObject.SetActive(!info.isMuYu);
        imgCeSuo.transform.GetChild(0).gameObject.SetActive(!info.isCeSuo);
        imgChuiFengJi.transform.GetChild(0).gameObject.SetActive(!info.isChuiFengJi);
        imgTuoXie.transform.GetChild(0).gameObject.SetActive(!info.isTuoXie);
        imgReShuiHu.transform.GetChild(0).gameObject.SetActive(!info.isReShuiHu);
        imgChuFang.transform.GetChild(0).gameObject.SetActive(!info.isChuFang);
    }
}
