/*
 * Trigger volumes named OpenDoorIn or OpenDoorOut open the door toward their own side when
 * anything enters while it is closed, and close it only when the same volume that opened it is
 * left.
 */
using UnityEngine;

public class OpenDoorHelp : MonoBehaviour {

    public OpenDoorScript ODS;
    
    void OnTriggerEnter(Collider c)
    {
        if (!ODS.DoorOpen)
        {
            if (name=="OpenDoorIn")
            {
                ODS.InWhatWay = "In";
            }
            else
            {
                ODS.InWhatWay = "Out";
            }
            ODS.OpenDoor();
        }
    }
    void OnTriggerExit(Collider c)
    {
        if (ODS.DoorOpen)
        {
            if (ODS.InWhatWay=="In" && name =="OpenDoorIn")
            {
                ODS.CloseDoor();
            }
            if (ODS.InWhatWay=="Out" && name =="OpenDoorOut")
            {
                ODS.CloseDoor();
            }
        }
    }
}
