/*
 * Empty Unity component with no fields or callbacks.
 */
using UnityEngine;

namespace BrateLix.Scene.Common
{
    public class SkillButton : MonoBehaviour
    {
    }
}
