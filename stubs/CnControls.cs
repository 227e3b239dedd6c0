// Stand-in for the on-screen joystick asset. The sticks are a device: here the example and the
// tests hold them through SetAxis.
using System.Collections.Generic;

namespace CnControls
{
    public static class CnInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>The value the stick holds for that axis, 0 when untouched.</summary>
        public static float GetAxis(string axisName)
        {
            float value;
            return axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        /// <summary>Stand-in only: holds a stick's axis, as a finger on the screen would.</summary>
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }
    }
}
