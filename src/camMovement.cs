using UnityEngine;

/// <summary>
/// Makes the camera follow the player vertically, moves the side walls with it, and reports in
/// goingUp whether it moved up or down since the last frame.
/// </summary>
public class camMovement : MonoBehaviour {
    //				aplly the movment and get the information of whether the camera is goin up(goingUp = true) or down(goingUp = false)  
    //see other script: deathbarMove and PlayerScritp! They need the information
    GameObject Player;
    Vector3 newPosition;
    Vector3 oldPosition;
    Vector3 cubyPosition;
    //walls
    GameObject wand_links;
    GameObject wand_rechts;

    public bool goingUp;

    //effiientzverbesserung mt Speed + CPU
    Transform camTransform;
    Transform playerTransform;
    Transform wandlinksTransform;
    Transform wandrechtsTransform;

    float timeSinceGamestart;

    // Use this for initialization
    void Start () {
		Player = GameObject.Find("Player");
        wand_links = GameObject.Find("Wand_links");
		wand_rechts = GameObject.Find("Wand_rechts");
        goingUp = true;
        oldPosition = transform.position;
        timeSinceGamestart = Time.time;

        //effizient
        camTransform = transform;
        playerTransform = Player.transform;
        wandlinksTransform = wand_links.transform;
        wandrechtsTransform = wand_rechts.transform;
    }

    private void Update() {
        //Camera
        newPosition = camTransform.position;

        // An unchanged height counts as going up.
        if (newPosition.y >= oldPosition.y) {
            goingUp = true;
        }
        else {
            goingUp = false;
        }

        // The position is recorded before the follow step, so goingUp compares the camera's height
        // at the start of each frame.
        oldPosition = newPosition;

        // The camera only follows the player once the player is above y = 10, so it stays still
        // near the start.
        if (playerTransform.position.y > 10f) {
            newPosition.y = playerTransform.position.y;
        }

        camTransform.position = newPosition;

        // diediedie destroys the walls and sets PlayerScript.dead before that, so this check stops
        // the walls from being used after they are gone.
        if(!PlayerScript.dead) {
            Vector3 wand_links_newPosition = new Vector3(wand_links.transform.position.x, newPosition.y, wand_links.transform.position.z);
            wand_links.transform.position = wand_links_newPosition;
            Vector3 wand_rechts_newPosition = new Vector3(wand_rechts.transform.position.x, newPosition.y, wand_rechts.transform.position.z);
            wand_rechts.transform.position = wand_rechts_newPosition;
        }
    }
}
