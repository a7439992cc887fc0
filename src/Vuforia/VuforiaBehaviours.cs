/*
 * Declares empty concrete subclasses of four Vuforia abstract behaviours so each can be attached
 * as a Unity component.
 */
using UnityEngine;

namespace Vuforia{
	public class CloudRecoBehaviour : CloudRecoAbstractBehaviour {}

	public class CylinderTargetBehaviour : CylinderTargetAbstractBehaviour {}

	public class BackgroundPlaneBehaviour : BackgroundPlaneAbstractBehaviour {}

	public class ImageTargetBehaviour : ImageTargetAbstractBehaviour {}
}
