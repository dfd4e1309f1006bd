/*
 * PropertyAttribute that carries one int and one string value, set as named arguments where it is
 * applied.
 */
using UnityEngine;

namespace FENRADEX.Core
{
    public class InspectorCommandAttribute : PropertyAttribute
    {
        public int IntPara { get; set; }

        public string StringPara { get; set; }
    }
}
