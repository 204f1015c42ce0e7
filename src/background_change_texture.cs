/*
 * Decodes five background images from byte assets in Resources into textures. Each texture is
 * parked on a cache object that survives scene loads. On later loads, once the caches have been
 * renamed with a leading underscore, the texture is read back from the cache instead of being
 * decoded again. The textures go into a list in order, and getNextTexture walks that list up or
 * down as the two background tiles are flipped, using the index i and the last direction as shared
 * state.
 */
using UnityEngine;
using System.Collections;

public class background_change_texture : MonoBehaviour {

    //		stellt sicher, dass die Hintergründe im Cache sind und Blackscreen verhindert wird!
    private Texture2D imgTexture;
    private TextAsset tmp;
    private GameObject backgroundOne;
    private ArrayList backgroundList;
    public Texture _bg1;
    public Texture _bg2;
    public Texture _bg3;
    public Texture _bg4;
    public Texture _bg5;
    public Texture _bgUralt;

    private string prevDirection;
    /// <summary>
    /// Position in the looping sequence; getNextTexture reads it modulo the list size. Starting at
    /// 2, it never falls below 1, because every decrement is guarded.
    /// </summary>
    private int i = 2;

    private void Awake() {
        Resources.UnloadUnusedAssets();
        // A leading underscore marks a cache kept alive from an earlier scene and renamed by
        // highscoremenucontrol. If no such cache exists, the image is decoded fresh.
        if (GameObject.Find("_bg1Cache") == null) {
            tmp  = (TextAsset) Resources.Load("background_1", typeof(TextAsset));
            // LoadImage replaces this placeholder size with the size of the decoded image bytes.
            imgTexture = new Texture2D(1024, 1024);
            imgTexture.LoadImage(tmp.bytes);
            _bg1 = imgTexture;
            // The scene must contain an object named bg1Cache with a renderer and a collider. Its
            // material holds the texture, and DontDestroyOnLoad carries it into later scenes.
            GameObject bg1Cache = GameObject.Find("bg1Cache");
            bg1Cache.renderer.material.mainTexture = _bg1;  //überschreibt Hintergrund
            bg1Cache.GetComponent<Collider>().enabled = true;
            DontDestroyOnLoad(bg1Cache);
        }
        else {
            GameObject bg1Cache = GameObject.Find("_bg1Cache");
            _bg1 = bg1Cache.renderer.material.mainTexture;
        }
        //definiere backgrounds
        GameObject backgroundOne = GameObject.Find("background1");
        // background2 keeps its scene material until the movement helper assigns it a texture from
        // getNextTexture.
        backgroundOne.renderer.material.mainTexture = _bg1; //überschreibt Hintergrund
            
        if (GameObject.Find("_bg2Cache") == null) {
            tmp  = (TextAsset) Resources.Load("background_2", typeof(TextAsset));
            imgTexture = new Texture2D(1024, 1024);
            imgTexture.LoadImage(tmp.bytes);
            _bg2 = imgTexture;
            GameObject bg2Cache = GameObject.Find("bg2Cache");
            bg2Cache.renderer.material.mainTexture = _bg2;  //überschreibt Hintergrund
            bg2Cache.GetComponent<Collider>().enabled = true;
            DontDestroyOnLoad(bg2Cache);
        }
        else {
            GameObject bg2Cache = GameObject.Find("_bg2Cache");
            _bg2 = bg2Cache.renderer.material.mainTexture;
        }
        
        if (GameObject.Find("_bg3Cache") == null) {
            tmp  = (TextAsset) Resources.Load("background_3", typeof(TextAsset));
            imgTexture = new Texture2D(1024, 1024);
            imgTexture.LoadImage(tmp.bytes);
            _bg3 = imgTexture;
            GameObject bg3Cache = GameObject.Find("bg3Cache");
            bg3Cache.renderer.material.mainTexture = _bg3;  //überschreibt Hintergrund
            bg3Cache.GetComponent<Collider>().enabled = true;
            DontDestroyOnLoad(bg3Cache);
        }
        else {
            GameObject bg3Cache = GameObject.Find("_bg3Cache");
            _bg3 = bg3Cache.renderer.material.mainTexture;
        }
        
        if (GameObject.Find("_bg4Cache") == null) {
            tmp  = (TextAsset) Resources.Load("background_4", typeof(TextAsset));
            imgTexture = new Texture2D(1024, 1024);
            imgTexture.LoadImage(tmp.bytes);
            _bg4 = imgTexture;
            GameObject bg4Cache = GameObject.Find("bg4Cache");
            bg4Cache.renderer.material.mainTexture = _bg4;  //überschreibt Hintergrund
            bg4Cache.GetComponent<Collider>().enabled = true;
            DontDestroyOnLoad(bg4Cache);
        }
        else {
            GameObject bg4Cache = GameObject.Find("_bg4Cache");
            _bg4 = bg4Cache.renderer.material.mainTexture;
        }

        if (GameObject.Find("_bg5Cache") == null) {
            tmp  = (TextAsset) Resources.Load("background_5", typeof(TextAsset));
            imgTexture = new Texture2D(1024, 1024);
            imgTexture.LoadImage(tmp.bytes);
            _bg5 = imgTexture;
            GameObject bg5Cache = GameObject.Find("bg5Cache");
            bg5Cache.renderer.material.mainTexture = _bg5;  //überschreibt Hintergrund
            bg5Cache.GetComponent<Collider>().enabled = true;
            DontDestroyOnLoad(bg5Cache);
        }
        else {
            GameObject bg5Cache = GameObject.Find("_bg5Cache");
            _bg5 = bg5Cache.renderer.material.mainTexture;
        }
        backgroundList = new ArrayList();
        backgroundList.Add(_bg1);
        backgroundList.Add(_bg2);
        backgroundList.Add(_bg3);
        backgroundList.Add(_bg4);
        backgroundList.Add(_bg5);
        // Treated as if the last step was up, so the first up call only advances i by one, from 2
        // to 3, and returns _bg4.
        prevDirection = "up";
    }	

    /// <summary>
    /// Continuing in the same direction moves i by one, and reversing moves it by two; any string
    /// other than "up" counts as down. Trace from i=2: up gives 3 (_bg4), then down gives 1 (_bg2),
    /// then another down leaves 1 because i is not above 1.
    /// </summary>
    public Texture getNextTexture(string direction) {
        if(direction == "up") {
            if(prevDirection == "up") { //up nach up
                i++;
            }
            else { //up nach down
                i = i + 2;
            }
        }
        else {
            if(prevDirection == "up") { //down nach up
                if(i > 2) {
                    i = i - 2;
                }
            }
            else { //down nach down
                if(i > 1) {
                    i--;
                }
            }
        }
        prevDirection = direction;
        return (Texture) backgroundList[i % backgroundList.Count];
    }
}
