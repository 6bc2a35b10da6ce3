using UnityEngine;

public class OpenDoor : MonoBehaviour {
    public float doorRotation;
    public float openlimit;
	// Use this for initialization
	void Start () {
        doorRotation = 0;
	}
	
	// Update is called once per frame
	void Update () {

    }
    [ContextMenu("open")]
    public void Open()
    {
        if (doorRotation < openlimit)
        {
            transform.Rotate(new Vector3(0, openlimit, 0));
            doorRotation += openlimit;
        }
    }
}
