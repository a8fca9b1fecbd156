/*
 * Runs a camera tour through up to twelve preset pose fields and then settles in one fixed pose.
 * ResertPos starts a tour at Pos1, and each finished move looks up the next Pos/Rot pair by field
 * name using PointIndex. A zero position or a missing field ends the tour through Zhanshi, which
 * Start also calls so the scene opens in that pose.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class CameraManyou : MonoBehaviour
{
    public Vector3 PosStart;
    public Vector3 RotStart;
    public static float ManyouSpeed = 2.5f;
    public Vector3 Pos1;
    public Vector3 Rot1;
    public Vector3 Pos2;
    public Vector3 Rot2;
    public Vector3 Pos3;
    public Vector3 Rot3;
    public Vector3 Pos4;
    public Vector3 Rot4;
    public Vector3 Pos5;
    public Vector3 Rot5;
    public Vector3 Pos6;
    public Vector3 Rot6;
    public Vector3 Pos7;
    public Vector3 Rot7;
    public Vector3 Pos8;
    public Vector3 Rot8;
    public Vector3 Pos9;
    public Vector3 Rot9;
    public Vector3 Pos10;
    public Vector3 Rot10;
    public Vector3 Pos11;
    public Vector3 Rot11;
    public Vector3 Pos12;
    public Vector3 Rot12;
    public int PointIndex;

    public static CameraManyou Instance;
    public void Start()
    {
        Instance=this;
        Zhanshi();
    }

    public void ResertPos()
    {
        transform.DOKill();
        transform.position = PosStart;
        transform.rotation = Quaternion.Euler(RotStart);
        GameObject.Find("CZ_RCGY_Manyou_17_22_Tianhuaban").transform.DOLocalMoveY(8.66f,0.1f);
        // PointIndex starts at 2 because this first leg already uses Pos1, so the leg's completion
        // reads Pos2.
        ManYouStart(Pos1, Rot1);
        this.PointIndex = 2;
    }
    public void ManYouStart(Vector3 pos, Vector3 rot)
    {
        if(!pos.Equals(Vector3.zero) )
        {
            transform.DOLocalMove(pos, ManyouSpeed).OnComplete(() =>
            {
                // Fields are found by reflection. After Pos12, PointIndex 13 matches no field and
                // the tour ends.
                var posField = GetType().GetField("Pos" + PointIndex);
                var rotField = GetType().GetField("Rot" + PointIndex);
                if (posField == null || rotField == null)
                {
                    Zhanshi();
                    return;
                }
                Vector3 pos1 = (Vector3)posField.GetValue(this);
                Vector3 rot1 = (Vector3)rotField.GetValue(this);
                PointIndex++;
                ManYouStart(pos1, rot1);
            });
            transform.DOLocalRotate(rot, ManyouSpeed - 0.01f);
        }
        else
        {
            Zhanshi();
        }
    }



    public void Zhanshi()
    {
        // Killing this camera's tweens first stops an in-progress tour leg, so its OnComplete does
        // not fire and the tour does not continue.
        transform.DOKill();
        GameObject.Find("CZ_RCGY_Manyou_17_22_Tianhuaban").transform.DOLocalMoveY(40, 1);
        transform.DOLocalMove(new Vector3(-1.22f, 7.2f, -1.95f), 1);
        transform.DOLocalRotate(new Vector3(90, -90, 0), 0.99f);
        if (transform.childCount>0)
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }

    }


    public void OnDisable()
    {
        transform.DOKill();

    }
}
