/*
 * Pickup with no added members; all behaviour comes from Pickup.
 */
using UnityEngine;

public class TntPickup : Pickup
{
}
