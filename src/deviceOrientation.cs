/*
 * Rotates the screen to follow the device whenever it is tilted into either landscape direction,
 * and leaves the screen as it is for portrait, flat or unknown readings.
 */
using System;
using UnityEngine;
[Serializable]
public partial class deviceOrientation : MonoBehaviour {
public virtual void Start() {
AdjustOrientation();
}

public virtual void Update() {
// Runs the adjustment only when the reading differs from the last stored one.
if (orientation != Input.deviceOrientation) AdjustOrientation();
}

public virtual void AdjustOrientation() {
// Stored before the checks, so non-landscape readings also count as handled.
orientation = Input.deviceOrientation;
if(orientation == DeviceOrientation.LandscapeLeft) {
if (Screen.orientation != ScreenOrientation.LandscapeLeft) Screen.orientation = ScreenOrientation.LandscapeLeft;
} else if(orientation == DeviceOrientation.LandscapeRight) {
if (Screen.orientation != ScreenOrientation.LandscapeRight) Screen.orientation = ScreenOrientation.LandscapeRight;
}
}

public virtual void Main() {
}
}
