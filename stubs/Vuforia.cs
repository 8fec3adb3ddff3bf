// Stand-in for Vuforia's CameraDevice, not the SDK: there is no camera, so the focus mode asked for
// is printed.
namespace Vuforia
{
    public class CameraDevice
    {
        public enum FocusMode { FOCUS_MODE_CONTINUOUSAUTO }

        public static CameraDevice Instance { get; } = new CameraDevice();

        public bool SetFocusMode(FocusMode mode)
        {
            UnityEngine.Player.Say("focus mode " + mode);
            return true;
        }
    }
}
