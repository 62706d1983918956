using UnityEngine;

namespace Vuforia
{

/// <summary>
/// Scene component for the device tracker; all behaviour is inherited.
/// </summary>
public class DeviceTrackerBehaviour : DeviceTrackerAbstractBehaviour
{
}
} //namespace Vuforia
