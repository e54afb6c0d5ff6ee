/*
 * While the train's TrainBox is inside this trigger, the train cannot back up and is stopped.
 * Leaving only allows backing again; stopMove stays set.
 */
using UnityEngine;

public class OriginStation : MonoBehaviour
{
    TrainMove _trainMove;

    void Start()
    {
        _trainMove = GameObject.Find("Train").GetComponentInChildren<TrainMove>();
    }
    
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "TrainBox")
        {
            _trainMove.canBack = false;
            _trainMove.stopMove = true;
        }
    }
    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "TrainBox")
        {
            _trainMove.canBack = true;
        }
    }
}
