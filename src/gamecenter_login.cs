using UnityEngine;

/// <summary>
/// Signs in to Game Center on start, but only where Game Center is available.
/// </summary>
public class gamecenter_login : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		//check if is game center is available
		if( GameCenterBinding.isGameCenterAvailable() )
		{
			//Log in to game center
			GameCenterBinding.authenticateLocalPlayer();
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
