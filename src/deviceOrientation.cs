using System;
[Serializable]
public partial class deviceOrientation : global::UnityEngine.MonoBehaviour {
public deviceOrientation() {
}

public virtual void Start() {
AdjustOrientation();
}

public virtual void Update() {
// Runs AdjustOrientation only when the device reading differs from the last one stored, so the
// screen is touched at most once per change.
if (orientation != global::UnityEngine.Input.deviceOrientation) AdjustOrientation();
}

public virtual void AdjustOrientation() {
orientation = global::UnityEngine.Input.deviceOrientation;
// Only the two landscape sides rotate the screen; portrait, face-up, face-down and unknown
// readings are stored but leave the screen as it is.
if(orientation == global::UnityEngine.DeviceOrientation.LandscapeLeft) {
if (!(global::UnityEngine.Screen.orientation == global::UnityEngine.ScreenOrientation.LandscapeLeft)) global::UnityEngine.Screen.orientation = global::UnityEngine.ScreenOrientation.LandscapeLeft;
} else if(orientation == global::UnityEngine.DeviceOrientation.LandscapeRight) {
if (!(global::UnityEngine.Screen.orientation == global::UnityEngine.ScreenOrientation.LandscapeRight)) global::UnityEngine.Screen.orientation = global::UnityEngine.ScreenOrientation.LandscapeRight;
}
}

public virtual void Main() {
}
}
