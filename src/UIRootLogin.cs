/*
 * Runs the login screen: it fills in saved credentials, opens the Windows on-screen keyboard (osk)
 * when an input field is clicked, closes it before signing in, and forwards the resulting Account
 * to actionOnLogin. Ten seconds after Start it signs in automatically if the toggle is on and
 * credentials are saved. In the demo configuration it skips all this and opens SceneSerialNumber
 * instead.
 */
using CKGY.Models;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIRootLogin : UIRootBase
{
    public InputField inputAccount;
    public InputField inputPassword;
    public Button btnSignIn;
    public Button btnQuit;
    public Toggle togJiZhu;
    public Button btnClearLineEnd;

    /// <summary>
    /// Receives the Account from a successful login; the screen itself does nothing else with it.
    /// </summary>
    public static Action<Account> actionOnLogin;

    Process pro;

    public override void OnClick(Button btn)
    {
        base.OnClick(btn);
        if (btn.Equals(btnSignIn))
        {
            //登录之前，关闭虚拟键盘
            var processes = Process.GetProcessesByName("osk");
            if (processes.Length > 0)
            {
                // Processes that have already exited are skipped, since Kill on them would fail.
                foreach (var process in processes.Where(c => !c.HasExited))
                {
                    process.Kill();
                }
            }

            //先登录成功，再往后走
            HttpHelper.accountLogin(inputAccount.text, inputPassword.text, togJiZhu.isOn, (Account account) =>
              {
                  if (actionOnLogin != null)
                  {
                      actionOnLogin(account);
                  }
              });
            return;
        } 

        if (btn.Equals(btnQuit))
        {
            Application.Quit();
            return;
        }

        if (btn.Equals(btnClearLineEnd))
        {
            // Only in the editor on a Mac; it passes the full path of the project's Assets folder
            // to PPP.
            if (PPP.isEditor() && PPP.isMac())
            {
                string path = Path.GetFullPath("./Assets");
                PPP.pppShow(false, path);
                PPP.changeAllTextNewLine(path, true);
            }

        }
    }

    void Start()
    {
        if (PPPGameConfig.isDemo)
        {
            SceneLoading.OpenScene("SceneSerialNumber");
        }
        else
        {
            // Fields are filled only when saving is enabled, but the toggle always mirrors the
            // stored flag.
            if (SaveDataLocal.Instance != null && SaveDataLocal.Instance.saveData != null)
            {
                if (SaveDataLocal.Instance.saveData.isSaveLocal) {
                    if (!string.IsNullOrEmpty(SaveDataLocal.Instance.saveData.strAccount))
                    {
                        inputAccount.text = SaveDataLocal.Instance.saveData.strAccount;
                    }
                    if (!string.IsNullOrEmpty(SaveDataLocal.Instance.saveData.strPassword))
                    {
                        inputPassword.text = SaveDataLocal.Instance.saveData.strPassword;
                    }
                }
                togJiZhu.isOn = SaveDataLocal.Instance.saveData.isSaveLocal;
            }

            EventTrigger eventTrigger1 = inputAccount.GetComponent<EventTrigger>();
            if (eventTrigger1 == null)
            {
                eventTrigger1 = inputAccount.gameObject.AddComponent<EventTrigger>();
            }

            EventTrigger eventTrigger2 = inputPassword.GetComponent<EventTrigger>();
            if (eventTrigger2 == null)
            {
                eventTrigger2 = inputPassword.gameObject.AddComponent<EventTrigger>();
            }

            // One entry is shared by both triggers, so a click on either field runs OnClickInput.
            EventTrigger.Entry entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.PointerClick;
            entry.callback.AddListener(OnClickInput);

            eventTrigger1.triggers.Add(entry);
            eventTrigger2.triggers.Add(entry);

            if (PPPGameConfig.strIOSBundleID.StartsWith("velladex") || PPPGameConfig.strIOSBundleID.StartsWith("veldaria"))
            {
                Application.targetFrameRate = 30;
            }

            // The listener is attached after the toggle was set from saved data, so that initial
            // assignment does not write the save file again.
            togJiZhu.onValueChanged.AddListener(
               (bool isOn) =>
               {
                   SaveDataLocal.Instance.saveData.isSaveLocal = isOn;
                   SaveDataLocal.Instance.save();
               });

            // Gives the user ten seconds to act before autoLogin runs once.
            Invoke("autoLogin", 10);
            if (PPP.isWindows()) {
                // On Windows, a screen below 1920 wide or 1080 high, such as 1600*900, gets a
                // dialog showing the current resolution.
                if (Screen.width < 1920 || Screen.height < 1080) {
                    DialogMgr.instance.PushDialogImmediately(UIDialog.SingleBtnDialog,"请将显示器分辨率调整至1920*1080,以获得最佳体验(当前分辨率 "+Screen.width+"*"+Screen.height+")");
                }
            }
        }
    }

    public void autoLogin()
    {
        // Checks the saved account and password, then goes through OnClick so the keyboard is
        // closed exactly as on a manual sign-in.
        if (togJiZhu.isOn 
            && !string.IsNullOrEmpty(SaveDataLocal.Instance.saveData.strAccount) 
            && !string.IsNullOrEmpty(SaveDataLocal.Instance.saveData.strPassword))
        {
            OnClick(btnSignIn);
        }
    }

    public void OnClickInput(BaseEventData data)
    {
        // If osk processes exist, only exited ones are started again; if none exist, a new osk.exe
        // is launched.
        var processes = Process.GetProcessesByName("osk");
        if (processes.Length>0)
        {
            foreach (var process in processes.Where(c => c.HasExited))
            {
                process.Start();
            }
        }
        else
        {
            Process.Start("osk.exe");
        }
    }
}
