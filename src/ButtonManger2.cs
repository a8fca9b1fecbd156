/*
 * Wires the buttons on this panel and handles their clicks: return loads one scene, the comparison
 * button opens a dialog, and the purchase button opens a scene through SceneLoading. Start looks
 * up the child buttons by name, then attaches the handlers. It also sets up a restore button that
 * puts the main camera back to the position and rotation given by PPP.getPropertyOriginal. That
 * button stops the camera Animator before setting the transform.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ButtonManger2 : MonoBehaviour
{
    public Button btnReturn;
    public Button btnHuxingDuibi;
    public Button btnShoumai;
    public GameObject objHuxingxuanze;
    public bool isHuxingDuibi;
    void Start()
    {
        {
            // transform.Find returns null when no child has that name, so a renamed child makes
            // GetComponent throw here and the listeners below are never attached.
            btnReturn = transform.Find("btnReturn").GetComponent<Button>();
            btnHuxingDuibi = transform.Find("btnHuxingDuibi").GetComponent<Button>();
            btnShoumai = transform.Find("btnShoumai").GetComponent<Button>();
            objHuxingxuanze = GameObject.Find("objHuxingxuanze");
 

            btnReturn.onClick.AddListener(OnClickbtnReturn);
            btnHuxingDuibi.onClick.AddListener(OnClickbtnHuxingDuibi);
            btnShoumai.onClick.AddListener(() => { SceneLoading.OpenScene("manyouScene"); });

        }
        // The results are ignored at this point. The restore handler repeats the same two calls
        // and casts them to Vector3 and Quaternion.
        PPP.getPropertyOriginal(Camera.main.transform, "position");
        PPP.getPropertyOriginal(Camera.main.transform, "rotation");
        transform.Find("btnHuanYuan").GetComponent<Button>().onClick.AddListener(() =>
        {
            // An Animator that drives the camera could overwrite the restored transform on its
            // next update, so it is turned off first.
            Camera.main.GetComponent<Animator>().enabled = false;
            Camera.main.transform.position = (Vector3)PPP.getPropertyOriginal(Camera.main.transform, "position");
            Camera.main.transform.rotation = (Quaternion)PPP.getPropertyOriginal(Camera.main.transform, "rotation");
        });

    }
    void OnClickbtnReturn()
    {
        SceneManager.LoadScene("louZhanshiScene");
    }
    void OnClickbtnHuxingDuibi()
    {
        UIRoot7_16Scene.instance.dialogMgr.PushDialogImmediately("Prefabs2D/HuXingXuanZeDialog", true);
    }
    void OnClickbtnSousuo()
    {
        // Exact float comparison: at x = 1039 the panel slides to 1350 over 0.4 s. At any other x,
        // including partway through a tween, it slides back to 1039.
        if (objHuxingxuanze.transform.localPosition.x == 1039) 
        {
            objHuxingxuanze.transform.DOLocalMoveX(1350, 0.4f);          
        }
        else
            objHuxingxuanze.transform.DOLocalMoveX(1039, 0.4f);
    }
    void OnClickbtnHuxing()
    {
        SceneManager.LoadScene("manyouScene");
    }
}
