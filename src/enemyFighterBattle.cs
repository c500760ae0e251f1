using UnityEngine;
using shipSelection;

/// <summary>
/// On the enemy fighter prefab ("fighters/enemy"): the fighter it flies, set when the combat
/// spawns it. The counterpart of playerFighterBattle.
/// </summary>
public class enemyFighterBattle : MonoBehaviour
{
	public Fighter myFighter;
}
