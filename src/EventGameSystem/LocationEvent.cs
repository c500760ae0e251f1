/*
 * Declares LocationEvent, an empty class with no fields or methods.
 */
using UnityEngine;

namespace EventGameSystem {
	public class LocationEvent {
	}
}
