// Stand-in for the UFPS player kit's damage handler on the player: the player's maximum health.
// Not UFPS's code.
using UnityEngine;

public class vp_FPPlayerDamageHandler : MonoBehaviour
{
	public float MaxHealth = 10f;
}
