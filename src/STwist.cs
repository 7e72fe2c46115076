/*
 * Twist parameters, and a named twist list that the frame records and the loader stores.
 */
using System.Collections.Generic;

namespace MagicCube5D
{
    struct STwist
    {
        public int Face, Axis1, Axis2, SliceMask;
    }

    struct SMacro
    {
        public string Name;
        public List<STwist> Twists;
    }
}
