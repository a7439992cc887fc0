/*
 * Gives HideExcessAreaAbstractBehaviour a concrete subclass so it can be attached as a component.
 */
using UnityEngine;

namespace Vuforia
{
	public class HideExcessAreaBehaviour : HideExcessAreaAbstractBehaviour {
	}
}
