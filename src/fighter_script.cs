using UnityEngine;
using shipSelection;

/// <summary>
/// Holds the fighter data and shield-crash prefab, with no per-frame behaviour.
/// </summary>
public class fighter_script : MonoBehaviour {
	public Fighter currentFighter;
	public GameObject shieldCrash;

	// Update is called once per frame
	void Update ()
    {

    }
}
