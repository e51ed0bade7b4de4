// Stand-in for Advanced Night Vision's image effect (AdvancedNightVision): the effect is a renderer and
// is not rebuilt; the behaviour's enabled state is the effect.
using UnityEngine;

namespace AdvancedNightVision
{
    public class DemoAdvancedNightVision : MonoBehaviour
    {
    }
}
