using DG.Tweening;
using UnityEngine;

public class AnimTiao : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // A blendable move, so it stacks with other moves. It bobs 0.7 up and back forever.
        transform.DOBlendableMoveBy(new Vector3(0f, 0.7f, 0f), 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutQuad);
    }


    public int index = 1;
}
