using UnityEngine;
using UnityEngine.UI;
public class NewBehaviourScript : MonoBehaviour
{
    public Button BTN;
    // Start is called before the first frame update
    void Start()
    {
        // The name must match a dialog that DialogMgr can push.
        BTN.onClick.AddListener(delegate
        {
            DialogMgr.instance.PushDialogImmediately("CalendarDialog");
        });
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
