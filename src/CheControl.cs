using UnityEngine;
using UnityEngine.AI;

public class CheControl : MonoBehaviour
{
    public Transform targetpos;
    NavMeshAgent nav;
    // Start is called before the first frame update
    void Start()
    {
        nav = GetComponent<NavMeshAgent>();
        // The destination is set once, so later moves of targetpos are not followed.
        nav.SetDestination(targetpos.position);
    }
}
