/*
 * Class with only an empty public constructor.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using UnityEngine.Events;

public class MyRoomDataLogic
{

    public MyRoomDataLogic()
    {

    }

}
