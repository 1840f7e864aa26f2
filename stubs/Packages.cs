// Stand-ins for the Unity packages the scripts use besides the Input System: Cinemachine,
// TextMeshPro and FMOD, and the engine's SceneManagement namespace. Written from the calls the
// scripts make; not the packages' code.
using UnityEngine;

namespace Cinemachine
{
    /// <summary>The live camera is the one with the highest Priority.</summary>
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public int Priority = 10;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text;
    }

    public class TMP_Dropdown : MonoBehaviour
    {
        public int value;
    }
}

namespace FMODUnity
{
    public struct EventReference
    {
        public string Path;
    }

    /// <summary>No sound is played: each one-shot is logged with its event path and position.</summary>
    public static class RuntimeManager
    {
        public static void PlayOneShot(EventReference eventReference, Vector3 position = default) =>
            Debug.Log($"[FMOD] {eventReference.Path} at {position}");
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Stands in for the engine's scene management namespace, which PlayerMotor imports but does not call.</summary>
    public static class SceneManager { }
}
