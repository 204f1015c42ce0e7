using UnityEngine;

/// <summary>
/// Moves the front background by a fraction of the camera's vertical movement each frame to create
/// parallax.
/// </summary>
public class background_movement : MonoBehaviour {

//		verantwortlich dafür, dass die Hintergründe vorne bewegt werden. Siehe Hilfsscript!

//		geschwindigkeit des vorderen hintergrundes in bezug auf die geschwindigkeit des Spielers
	public float backgroundSpeed = 3.125f;

	Vector3 oldPosition;
	
	//effizienz
	Camera maincam;
	Transform maincamTrans;
	Transform selfTrans;

	// Use this for initialization
	void Start () {
		selfTrans = this.transform;
		maincam = Camera.main;
		maincamTrans = maincam.transform;
		oldPosition = maincamTrans.position;
    }
	
    private void Update() {
        // With the default 3.125, a camera move of 6.25 units moves this background 2 units.
        float distancemoved = (maincamTrans.position.y - oldPosition.y) / backgroundSpeed;
        // The translation is applied in the camera's space.
        selfTrans.Translate(Vector3.up * distancemoved, Camera.main.transform);
        oldPosition = maincamTrans.position;
	}
}
