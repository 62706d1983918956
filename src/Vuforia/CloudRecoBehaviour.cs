/*
 * Empty concrete subclass, so the abstract Vuforia behaviour can be added as a component.
 */
using UnityEngine;

namespace Vuforia
{

public class CloudRecoBehaviour : CloudRecoAbstractBehaviour
{   
}
}
