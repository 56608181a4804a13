/*
 * Holds a type number for a special item; PlayerCollider reads it on pickup.
 */
using UnityEngine;

public class ItemEspecial : MonoBehaviour {

	public int tipo = 1;

}
