using UnityEngine;

public class NotDestory : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Keeps this object alive across scene loads once Start has run.
        DontDestroyOnLoad(gameObject);
	}
}
