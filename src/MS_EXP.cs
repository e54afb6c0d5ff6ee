/*
 * Three seconds after start, unless _IsFree is set, asks the unlock manager. The callback hands
 * control back to the player, and a false result from CheckUnlock leaves the train stopped with
 * nobody in control.
 */
using UnityEngine;

public class MS_EXP : MgrScene
{
    public bool _IsFree;

    TrainMove _trainMove;

    void Start()
    {
        _trainMove = GameObject.Find("Train").GetComponentInChildren<TrainMove>();

        App.MgrTool.YieldMethod(3f, () =>
        {
            if (_IsFree)
            {
                return;
            }
            if (!App.MgrUnlock.CheckUnlock(() =>
            {
                _trainMove._trainControl = TrainMove.TrainControl.PlayerControl;
                _trainMove.stopMove = false;
            }))
            {
                _trainMove._trainControl = TrainMove.TrainControl.NobodyControl;
                _trainMove.stopMove = true;
            }
        });

    }

}
