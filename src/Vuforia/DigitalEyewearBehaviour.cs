/*
 * Gives access to the scene's DigitalEyewearBehaviour through a lazily found static instance.
 */
using UnityEngine;

namespace Vuforia
{
public class DigitalEyewearBehaviour : DigitalEyewearAbstractBehaviour
{
    #region PRIVATE_MEMBER_VARIABLES
    private static DigitalEyewearBehaviour mDigitalEyewearBehaviour = null;

    #endregion // PRIVATE_MEMBER_VARIABLES

    #region PUBLIC_PROPERTIES
    public static DigitalEyewearBehaviour Instance
    {
        get
        {
            // Searches the scene only while the cached reference is null, which under Unity's
            // equality also covers a destroyed object; stays null if the scene has none.
            if (mDigitalEyewearBehaviour == null)
            {
                mDigitalEyewearBehaviour = (DigitalEyewearBehaviour) FindObjectOfType(typeof(DigitalEyewearBehaviour));
            }
            
            return mDigitalEyewearBehaviour;
        }
    }
    #endregion // PUBLIC_PROPERTIES    
}
}
