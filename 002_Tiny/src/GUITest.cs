using UnityEngine;

/// <summary>
/// Logs this object's name and its MeshRenderer sorting layer and order on start. Requires a
/// MeshRenderer.
/// </summary>
public class GUITest : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Debug.Log(gameObject.name);
        Debug.Log(gameObject.GetComponent<MeshRenderer>().sortingLayerName);
        Debug.Log(gameObject.GetComponent<MeshRenderer>().sortingOrder);
        Debug.Log(gameObject.GetComponent<MeshRenderer>().sortingOrder);
    }

    // Update is called once per frame
    void Update () {
		
	}
}
