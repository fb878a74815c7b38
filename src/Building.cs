/*
 * Destroyable object with a cost that Builder checks and subtracts from money.
 */
using UnityEngine;

public class Building : DestroyableObject {

	public int cost = 0;
}
