using UnityEngine;

/// <summary>
/// Two 32-unit-tall backgrounds leapfrog each other. Once the camera is inside one of them, the
/// other is moved to the far side and given a new texture.
/// </summary>
public class background_movement_helper : MonoBehaviour {

//		Berechnung und Durchführung der Bewegungen
//		prüft nach welchem Hintergrund aktuell die Kamera am besten passt
//		vergleicht die Positionen von hinteren Hintergründen und der Vorderender Hintergründe, setzt die vorderen an die umgekehrtet hinteren oberen Stellen(inkl. verschiebung um 16py (hälfte der bildhöhe) und lädt Neue Textur

	GameObject background1;
	GameObject background2;
	Vector3 newPosition;
	background_change_texture bg_script;

	//effizient
	Transform bg1transform;
	Transform bg2transform;
	Transform camtransform;
	Material bg1material;
	Material bg2material;

	Camera maincam;
	Renderer bg1Renderer;
	Renderer bg2Renderer;

	// Use this for initialization
	void Start () {
		maincam = Camera.main;
		background1 = GameObject.Find("background1");
		background2 = GameObject.Find("background2");
		bg_script = this.gameObject.GetComponent<background_change_texture>();
	
		//effizient
		bg1transform = background1.transform;
		bg2transform = background2.transform;
		camtransform = maincam.transform;
		bg1material = background1.renderer.material;
		bg2material = background2.renderer.material;
		bg1Renderer = background1.renderer;
		bg2Renderer = background2.renderer;
	}
	

    private void Update() {
        //für hintergrund1
        if((camtransform.position.y > bg2transform.position.y - 16)) {
            if ((camtransform.position.y < bg2transform.position.y + 16)) {
                if (bg2transform.position.y < camtransform.position.y) { //bg2 bottom
                    if (bg1transform.position.y < bg2transform.position.y) { //bg1 unter bg2
                        //current nach oben setzen, neue Textur
                        newPosition = bg1transform.position;
                        // A background is 32 units tall, so +32 places background1 directly above
                        // background2 with no gap.
                        newPosition.y = bg2transform.position.y + 32;
                        bg1transform.position = newPosition;
                        //current nach oben
                        bg1material.mainTexture = bg_script.getNextTexture("up");
                    }
                } 
                else if (bg2transform.position.y > camtransform.position.y) { //bg2 top
                    if (bg1transform.position.y > bg2transform.position.y) { //bg1 über bg2
                        //current nach unten setzen, neue Textur
                        newPosition = bg1transform.position;
                        newPosition.y = bg2transform.position.y - 32;
                        bg1transform.position = newPosition;
                        //current nach unten
                        bg1material.mainTexture = bg_script.getNextTexture("down");
                    }
                }
                // The return stops background2 from also being moved in the same frame.
                return;
            }
        }
			
        //fuer hintergrnud 2
        if((camtransform.position.y > bg1transform.position.y - 16)) {
            if ((camtransform.position.y < bg1transform.position.y + 16)) {
                if (bg1transform.position.y < camtransform.position.y) { //bg1 bottom
                    if (bg2transform.position.y < bg1transform.position.y) { //bg2 unter bg1
                        //current nach oben setzen, neue Textur
                        newPosition = bg2transform.position;
                        // The same leapfrog as above with the roles swapped, so each frame moves
                        // at most one background.
                        newPosition.y = bg1transform.position.y + 32;
                        bg2transform.position = newPosition;
                        //current nach oben
                        bg2material.mainTexture = bg_script.getNextTexture("up");
                    }
                } 
                else if (bg1transform.position.y > camtransform.position.y) { //bg1 top
                    if (bg2transform.position.y > bg1transform.position.y) { //bg2 über bg1
                        //current nach unten setzen, neue Textur
                        newPosition = bg2transform.position;
                        newPosition.y = bg1transform.position.y - 32;
                        bg2transform.position = newPosition;
                        //current nach unten
                        bg2material.mainTexture = bg_script.getNextTexture("down");                              
                    }
                }
            }
        }
    }
}
