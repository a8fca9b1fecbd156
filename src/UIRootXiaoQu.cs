/*
 * Drives the residential-area scene. Start makes the gaolou/gaolou object open louZhanshiScene on
 * click, initialises DATA_DEFINE, attaches camera control to Model, and hands the cameras under
 * objSheXiangTou to VideoPlayerPC. OnClick opens dialogs, changes scenes through SceneLoading,
 * resets the camera, quits, toggles a scripted roaming camera, and switches between the building
 * view and the elevator view. The roaming camera and cameraControl share state: auto-rotation is
 * off while roaming and back on when roaming stops.
 */
using CKGY.Models;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIRootXiaoQu : UIRootBase
{
    public Button btnFujinLouPan;//附近楼盘
    public Button btnLouXingXuanze;//楼型选择
    public Button btnHuXingXuanZe;//户型选择
    public Button btnManYou;//漫游
    public Button btnFuwei;//复位
    public Button btnBack;//退出
    public Button btnWuYe;//物业
    public Button btnOpenGSJJ;//公司简介
    public Button btnDianTi;//电梯

    public Image imgDianTi1;
    public Image imgDianTi2;
    public Image imgDianTi3;

    public PPPCameraControl cameraControl;

    [HideInInspector]
    public GameObject cameraXiaoQuManYou;//漫游相机

    public GameObject objSheXiangTou;
    public MonitorInfoPanel MonitorInfoPanel;//监控面板
    public MonitorGridVideo MonitorGridVideo;//监控画面

    public GameObject objDianTi;
    public GameObject objTouMingLou;
    public GameObject objGaoLou;

    private void Start()
    {
        // Transform.Find also reaches inactive children, which GameObject.Find skips.
        cameraXiaoQuManYou =  GameObject.Find("objCamerasAni").transform.Find("cameraXiaoQuManYou").gameObject;
        // The data count is checked at click time, after initData has run, so the scene opens only
        // once data exists.
        Event3D.addEvent(GameObject.Find("gaolou/gaolou"), () => { if (DATA_DEFINE.listData.Count > 0) { SceneLoading.OpenScene("louZhanshiScene"); } });

        DATA_DEFINE.initData();

        //相机控制：往相机挂载脚本，然后通过控制脚本控制相机
        cameraControl = PPPCameraControl.Create(Camera.main, GameObject.Find("Model").transform, new Bounds(Vector3.zero, new Vector3(300, 1000, 200)), 15, 1, 70, 20, true);

        objSheXiangTou = GameObject.Find("Model").transform.Find("objSheXiangTou").gameObject;
        objDianTi = GameObject.Find("Model").transform.Find("objDianTi").gameObject;
        objTouMingLou = GameObject.Find("Model").transform.Find("objTouMingLou").gameObject;
        objGaoLou = GameObject.Find("Model").transform.Find("objGaoLou").gameObject;


        string key = VideoPlayerPC.strMonitorSet;
        List<GameObject> cameraInfoList = new List<GameObject>();
        // Cameras are passed in child order, so that order is what VideoPlayerPC receives.
        for (int i = 0; i < objSheXiangTou.transform.childCount; i++)
        {
            Transform item = objSheXiangTou.transform.GetChild(i);
            cameraInfoList.Add(item.gameObject);
        }
        VideoPlayerPC.initData(key, cameraInfoList);//监控初始化数据
        // The video grid starts hidden.
        MonitorGridVideo.gameObject.SetActive(false);
    }

    public override void OnClick(Button btn)
    {
        base.OnClick(btn);
        if (btn.Equals(btnFujinLouPan))
        {
            DialogMgr.instance.PushDialogImmediately("Prefabs2D/FuJinLouPanDialog");
            return;
        }

        if (btn.Equals(btnLouXingXuanze))
        {
            DialogMgr.instance.PushDialogImmediately("Prefabs2D/ShouYeLouXingXuanZeDialog");
            return;
        }

        if (btn.Equals(btnHuXingXuanZe))
        {
            return;
        }
        if (btn.Equals(btnManYou))
        {
            cameraXiaoQuManYou.SetActive(!cameraXiaoQuManYou.activeSelf);
            if (cameraXiaoQuManYou.activeSelf)
            {
                // Stops tweens left over from an earlier toggle so they do not fight the new ones.
                cameraXiaoQuManYou.transform.DOKill();
                //漫游的时候不自动旋转
                cameraControl.isAutoRotate = false;

                //点击漫游就执行动画,固定参数播放动画
                cameraXiaoQuManYou.transform.GetComponent<Camera>().fieldOfView = 60f;
                // The roaming camera starts from the main camera's pose, then tweens for one
                // second to a fixed local pose and rotation before the Animator takes over.
                cameraXiaoQuManYou.transform.position = Camera.main.transform.position;
                cameraXiaoQuManYou.transform.rotation = Camera.main.transform.rotation;
                cameraXiaoQuManYou.transform.DOLocalMove(new Vector3(12.5f, 0.78f, -53.27573f), 1);
                cameraXiaoQuManYou.transform.DOLocalRotate(new Vector3(0, 15.7f, 0), 1, RotateMode.Fast).OnComplete(
                () => {
                    cameraXiaoQuManYou.GetComponent<Animator>().enabled = true;
                    //给第一个动画片段添加结束事件
                    AnimationClip[] clips = cameraXiaoQuManYou.GetComponent<Animator>().runtimeAnimatorController.animationClips;
                    // The end event is placed at the full length of the first clip.
                    if (clips != null && clips.Length > 0)
                    {
                        AddAnimationEvent(cameraXiaoQuManYou.GetComponent<Animator>(), clips[0].name, "EndEvent", clips[0].length);
                    }
                });
            }
            else
            {
                cameraControl.isAutoRotate = true;
                // Disabling the Animator stops the roaming animation where it is.
                cameraXiaoQuManYou.GetComponent<Animator>().enabled = false;
            }
            return;
        }
        if (btn.Equals(btnFuwei))
        {
            cameraControl.revert(true);
            return;
        }
        if (btn.Equals(btnBack))
        {
            Application.Quit();
            return;
        }

        if (btn.Equals(btnWuYe))
        {
            SceneLoading.OpenScene("WuYeScene");
            return;
        }

        if (btn.Equals(btnOpenGSJJ))
        {
            DialogMgr.instance.PushDialogImmediately("Prefabs2D/GongSiJianJieDialog");
            return;
        }

        if (btn.Equals(btnDianTi)) {
            objGaoLou.SetActive(!objGaoLou.activeInHierarchy);
            objDianTi.SetActive(!objDianTi.activeInHierarchy);
            objTouMingLou.SetActive(!objTouMingLou.activeInHierarchy);
            objSheXiangTou.SetActive(!objSheXiangTou.activeInHierarchy);
            // The target is picked from the scale at click time: a scale of 0 tweens to 1; any
            // other value, even 0.4 mid-tween, tweens to 0.
            imgDianTi1.transform.DOScaleX(imgDianTi1.transform.localScale.x == 0 ? 1 : 0, 0.3f);
            imgDianTi2.transform.DOScaleX(imgDianTi2.transform.localScale.x == 0 ? 1 : 0, 0.3f);
            imgDianTi3.gameObject.SetActive(!imgDianTi3.gameObject.activeInHierarchy);
        }
    }

    private void AddAnimationEvent(Animator _animator, string _clipName, string _eventFunctionName, float _time)
    {
        AnimationClip[] clips = _animator.runtimeAnimatorController.animationClips;
        for (int i = 0; i < clips.Length; i++)
        {
            // Adds the event only to a matching clip that has no events yet, so toggling roaming
            // again does not stack duplicate events.
            if (clips[i].name == _clipName && clips[i].events.Length == 0)
            {
                AnimationEvent animationEvent = new AnimationEvent();
                animationEvent.functionName = _eventFunctionName;
                animationEvent.time = _time;
                clips[i].AddEvent(animationEvent);
                break;
            }
        }
        // Rebind makes the Animator pick up the changed clip.
        _animator.Rebind();
    }
}
