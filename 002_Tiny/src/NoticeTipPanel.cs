/*
 * Awake stores the component in its own non-static instance field; the other methods do nothing.
 */
using protobean;
using UnityEngine;

public class NoticeTipPanel : MonoBehaviour
{
    public NoticeTipPanel instance;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
    }

    void Update()
    {

    }
}
