using UnityEngine;

public class FruitEffect : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // The object is removed once its first child ParticleSystem stops. It needs one in its
        // children.
        if (GetComponentInChildren<ParticleSystem>().isPlaying == false)
        {
            Destroy(gameObject);
        }
	}
}
