// Stands in for IGAWorks' iOS core plug-in: the component AdbrixManager adds so that the iOS plug-ins can
// be reached; the game calls nothing on it.
using UnityEngine;

public class IgaworksCorePluginIOS : MonoBehaviour
{
}
