/*
 * Two environments, where Sandbox is 0, the default value, and Production is 1.
 */
using UnityEngine;
namespace com.adjust.sdk
{
    public enum AdjustEnvironment
    {
        Sandbox,
        Production
    }
}
