using UnityEngine;

/// <summary>
/// Logic for toggling a switch block between visible and non-visible states.
/// The block represents another switch when it is a visible "on" switch.
/// </summary>
public class SwitchBlock : MonoBehaviour
{
    /// <summary>
    /// Gets or sets whether the switch is enabled
    /// </summary>
    public bool enabled
    {
        // This property hides Behaviour.enabled. It reads and sets the stateOn object's active
        // state, not the component's.
        get
        {
            return this.stateOn.activeSelf;
        }

        set
        {
            // Only stateOn is toggled and stateOff is left as it is. The particles play on every
            // set to true, even if the switch is already on.
            this.stateOn.SetActive(value);
            if (value) this.particle.Play();
        }
    }

    /// <summary>
    /// The GameObject representing the ON state
    /// </summary>
    public GameObject stateOn;

    /// <summary>
    /// The GameObject representing the OFF state
    /// </summary>
    public GameObject stateOff;

    /// <summary>
    /// The Particle system used for the sparking effects
    /// </summary>
    public ParticleSystem particle;
}
