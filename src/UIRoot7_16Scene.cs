/*
 * On Start, stores this component in the static instance and passes one identical colour, equal in
 * red, green and blue, to PPP.changeMtColor for each of hezi01 to hezi04; dialogMgr and ca are not
 * used here.
 */
using UnityEngine;

public class UIRoot7_16Scene : UIRootBase
{
    public DialogMgr dialogMgr;
    public static UIRoot7_16Scene instance;

    public GameObject hezi01;
    public GameObject hezi02;
    public GameObject hezi03;
    public GameObject hezi04;
    public Transform ca;

    void Start()
    {
        instance = this;
        PPP.changeMtColor(hezi01, new Color(0.227450980f, 0.227450980f, 0.227450980f));
        PPP.changeMtColor(hezi02, new Color(0.227450980f, 0.227450980f, 0.227450980f));
        PPP.changeMtColor(hezi03, new Color(0.227450980f, 0.227450980f, 0.227450980f));
        PPP.changeMtColor(hezi04, new Color(0.227450980f, 0.227450980f, 0.227450980f));

    }
}
