/*
 * An empty MonoBehaviour in the Test namespace with no fields or behavior.
 */
using UnityEngine;
using FENRADEX.Core;

namespace Test
{
    public class BalancingTestManager : MonoBehaviour
    {
    }
}
