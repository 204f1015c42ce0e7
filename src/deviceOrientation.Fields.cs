// The other part of deviceOrientation: the device orientation last read, which Update compares with.
public partial class deviceOrientation {
public UnityEngine.DeviceOrientation orientation;
}
