/*
 * Checks the scene effect behaviours over simulated frames, and the platform mapping of UITools.
 * The first test builds one scene with a CameraControl camera, a Guangzhaomoni object, a
 * NavMeshAgent car, and AnimTiao, Loading and Billboard objects. It steps them with Player axis,
 * mouse, touch and time calls, then reads back transforms and which children Find still returns.
 * The second test sets Player.platform and compares the platform UITools reports.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class EffectsTests : World
{
    [Fact]
    public void SceneEffectsOrbitBobTurnToNightDriveSpinAndFaceTheCamera()
    {
        Player.AddScene("effects", () =>
        {
            Scenes.Tree("EventSystem:EventSystem");
            GameObject cam = Scenes.Tree("Main Camera:Camera,CameraControl");
            cam.tag = "MainCamera";
            cam.transform.position = new Vector3(0, 10, -10);
            cam.transform.rotation = Quaternion.Euler(45, 0, 0);
            cam.GetComponent<CameraControl>().target = Scenes.Tree("target").transform;
            var sun = Scenes.Tree("sun:Guangzhaomoni", "mainLight:Light nightLight imgZhen:Image").GetComponent<Guangzhaomoni>();
            sun.mainLight = sun.GetComponentInChildren<Light>();
            sun.nightLight = sun.transform.Find("nightLight").gameObject;
            sun.imgZhen = sun.GetComponentInChildren<UnityEngine.UI.Image>();
            Scenes.Tree("car:CheControl,NavMeshAgent").GetComponent<CheControl>().targetpos = Scenes.Tree("dest").transform;
            Find("dest").transform.position = new Vector3(3, 0, 4);
            Scenes.Tree("tiao:AnimTiao");
            Scenes.Tree("spinner:Loading");
            Scenes.Tree("label:Billboard");
        });
        Player.LoadFirstScene("effects");
        Player.Frame();
        // After one frame, the agent's destination already equals the position dest was given
        // inside the scene builder.
        Assert.Equal(new Vector3(3, 0, 4), Find<NavMeshAgent>("car").destination);

        Transform cam = Camera.main.transform;
        Player.SetAxis("Mouse X", 2);
        Player.SetAxis("Mouse Y", -20);
        Player.SetMouseButton(0, true);
        Player.Frame();
        Assert.Equal(85, cam.eulerAngles.x, 3);
        Assert.Equal(10, cam.eulerAngles.y, 3);
        // The root of 200 is the length of the starting offset (0, 10, -10), so the drag turns the
        // camera without changing its distance from the origin.
        Assert.Equal(Mathf.Sqrt(200), cam.position.magnitude, 3);
        Assert.True(Find("label").transform.rotation == cam.rotation);
        Player.SetMouseButton(0, false);
        Player.Frame();
        // The yaw is unchanged after the button is released, so the rotation does not keep
        // drifting.
        Assert.Equal(10, cam.eulerAngles.y, 3);

        Transform tiao = Find("tiao").transform, spinner = Find("spinner").transform;
        Player.RunFor(0.35f);
        Assert.Equal(0.7f, tiao.position.y, 3);
        Assert.Equal(90, spinner.eulerAngles.z, 2);
        Player.RunFor(0.5f);
        Assert.Equal(0, tiao.position.y, 3);
        Assert.True(Find("sun/mainLight") != null && Find("sun/nightLight") == null);
        Assert.Equal(291.6f, Find("sun/imgZhen").transform.localRotation.eulerAngles.z, 1);
        Player.RunFor(8.6f);
        Assert.NotNull(Find("sun/mainLight"));
        Player.RunFor(0.5f);
        Assert.True(Find("sun/mainLight") == null && Find("sun/nightLight") != null);
        Player.SetMouseButton(0, true);
        // With GUIUtility.hotControl non-zero, a held button leaves the yaw at 10; clearing it
        // lets the next frame apply Mouse Y 20, which takes the pitch from 85 to 15.
        GUIUtility.hotControl = 1;
        Player.Frame();
        Assert.Equal(10, cam.eulerAngles.y, 3);
        GUIUtility.hotControl = 0;
        Player.SetAxis("Mouse Y", 20);
        Player.Frame();
        Assert.Equal(15, cam.eulerAngles.x, 3);
        Player.SetMouseButton(0, false);
        float yaw = cam.eulerAngles.y;
        // With the mouse button already released, a single moved touch with a deltaPosition x of
        // 20 adds 10 degrees of yaw.
        Player.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(20, 0) } };
        Player.Frame();
        Assert.Equal(yaw + 10, cam.eulerAngles.y, 3);
    }

    [Fact]
    public void UIToolsReportsAndroidAndTheMacEditorAndWindowsForTheRest()
    {
        // Android and the Mac editor report themselves, while the Windows editor and every other
        // platform listed report WindowsPlayer; isAndroid is true only for Android.
        foreach (var (platform, reported) in new[] { (RuntimePlatform.Android, RuntimePlatform.Android),
            (RuntimePlatform.OSXEditor, RuntimePlatform.OSXEditor), (RuntimePlatform.WindowsPlayer, RuntimePlatform.WindowsPlayer),
            (RuntimePlatform.WindowsEditor, RuntimePlatform.WindowsPlayer), (RuntimePlatform.LinuxPlayer, RuntimePlatform.WindowsPlayer) })
        {
            Player.platform = platform;
            Assert.Equal(reported, UITools.Instance.GetPlatform());
            Assert.Equal(platform == RuntimePlatform.Android, UITools.Instance.isAndroid());
        }
    }
}
