/*
 * Empty component with no fields or methods; attaching it adds no behaviour.
 */
using UnityEngine;

namespace FMod
{
    public class SaveScreenshotToPC : MonoBehaviour
    {
    }
}
