/*
 * Moves a character along its x axis from its starting point out to returnDistance and back, but
 * only after FriendStart clears standby. It then waits until started again. While walking it plays
 * a looping sound on channel 1 and makes the asioto image jiggle sideways.
 */
using UnityEngine;
using UnityEngine.UI;

public class Friend : MonoBehaviour {
    public Transform friendWalk;
    public float friendSpeed;
    public float defaultPosition;
    public float returnDistance;
    public SoundManager som;
    public bool standby = true;
    public bool audioswitch;
    public OpenDoor door;
    public Image asioto;
    public float asiotoTime;
    public bool asiotoSwitch;
	// Use this for initialization
	void Start () {
        // The world x at start is the rest point, and reaching it again ends the walk.
        defaultPosition = friendWalk.position.x;
        som = GameObject.Find("サウンドマネージャー").GetComponent<SoundManager>();
        som.SetLoop(1, true);
        som.ChangeClip(1, 8);
	}
	
	// Update is called once per frame
	void Update () {
        if (!standby)
        {
            // Volume is 0.3 while the character is in the farther half of the way to the door.
            // Example: door at x 20 and defaultPosition 0 give a threshold of 10, so at x 5 the
            // gap is 15 and volume is 0.3, while at x 12 the gap is 8 and volume is 1.
            if(door.transform.position.x-friendWalk.position.x > (door.transform.position.x - defaultPosition) / 2f)
            {
                som.SetVolume(1, 0.3f);
            }
            else
            {
                som.SetVolume(1, 1);
            }
            Walk();
            // audioswitch makes Play run once per walk, and it is cleared on return.
            if (!audioswitch)
            {
                som.Play(1);
                audioswitch = true;
            }
            // Past returnDistance the speed sign flips so the character walks back; at the rest
            // point it flips again, so the next FriendStart walks outward.
            if (friendWalk.position.x - defaultPosition > returnDistance)
            {
                friendSpeed = -friendSpeed;
            }
            if(friendWalk.position.x <= defaultPosition)
            {
                standby = true;
                asioto.gameObject.SetActive(false);
                friendSpeed = -friendSpeed;
                som.Stop(1);
                audioswitch = false;
            }
            // asiotoTime counts down from 1 second, and each expiry shifts the image 10 units in
            // alternating directions, so the image is back in its spot every two seconds.
            if(asiotoTime < 0)
            {
                if (asiotoSwitch)
                {
                    asioto.rectTransform.localPosition = new Vector3(asioto.rectTransform.localPosition.x - 10, asioto.rectTransform.localPosition.y, asioto.rectTransform.localPosition.z);
                    asiotoSwitch = false;
                }
                else
                {
                    asioto.rectTransform.localPosition = new Vector3(asioto.rectTransform.localPosition.x + 10, asioto.rectTransform.localPosition.y, asioto.rectTransform.localPosition.z);
                    asiotoSwitch = true;
                }
                asiotoTime = 1f;
            }
            asiotoTime -= Time.deltaTime;
        }
    }
    void Walk()
    {
        friendWalk.localPosition = new Vector3(friendWalk.localPosition.x + friendSpeed * Time.deltaTime, friendWalk.localPosition.y, friendWalk.localPosition.z);
    }
    public void Stop()
    {
        friendSpeed = 0;
    }
    
    [ContextMenu("FrinendStart")]
    public void FriendStart()
    {
        standby = false;
        asioto.gameObject.SetActive(true);
    }
}
