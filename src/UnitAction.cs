/*
 * Plain data holder that pairs a unit controller with a damage amount.
 */
using UnityEngine;

public class UnitAction {
	public UnitController unit;
	public float damage;
}
