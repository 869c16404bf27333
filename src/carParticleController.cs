using UnityEngine;

/// <summary>
/// The car's nitro effect. Other scripts reach it through Static, which is set in Awake.
/// </summary>
public class carParticleController : MonoBehaviour {

    public static carParticleController Static;
    public GameObject nitrousEffect;

    void Awake()
    {
        Static = this;
    }
    public void SwithchNitrousEffect(bool isOn)
    {
        nitrousEffect.SetActive(isOn);
    }
}
