using UnityEngine;

/// <summary>
/// Data only; Unity serializes these public fields, so Inspector values override defaults.
/// </summary>
public class Spinner : MonoBehaviour
{
   

    public float spinner_DEFAULT_RESISTANCE;

    //About the Spinner Force
    public float spinner_Force;
    //Momentum the Spinner has
    public float spinner_Momentum;
    
    public float spinner_Resistance;
    
}
