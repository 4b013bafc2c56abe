/*
 * Base scene component whose default IsLoadComplete reports loading as already finished.
 */
using UnityEngine;

public class BaseScene : MonoBehaviour 
{
    public virtual bool IsLoadComplete()
    {
        return true;
    }
}
