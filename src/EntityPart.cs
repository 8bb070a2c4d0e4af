/*
 * Lists four body parts: head, body, leg and hand.
 */
using UnityEngine;

#pragma warning disable 0414 // Variable assigned but not used
public enum EntityPart
{
	Head,
	Body,
	Leg,
	Hand
}
#pragma warning restore 0414 // Variable assigned but not used
