using UnityEngine;

public class DiamondAnim : MonoBehaviour {

    public float speed;
    
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
       
	
        // Speed is in degrees per second around Z; 90 gives a quarter turn each second.
        transform.Rotate(new Vector3(0, 0, Time.deltaTime * speed));
        

    }
}
