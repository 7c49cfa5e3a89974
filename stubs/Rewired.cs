// Stand-in for Rewired, the game's input library: a controller, and a joystick whose named axes
// the host sets. Not Rewired itself.
using System.Collections.Generic;

namespace Rewired
{
    public class Controller { }

    public class ControllerElementIdentifier
    {
        public int id;
        public string name;
    }

    public class Joystick : Controller
    {
        public readonly List<ControllerElementIdentifier> AxisElementIdentifiers = new List<ControllerElementIdentifier>();
        public readonly Dictionary<int, float> axisValues = new Dictionary<int, float>();

        public float GetAxis(int id) => axisValues.TryGetValue(id, out float value) ? value : 0f;
    }
}
