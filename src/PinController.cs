/*
 * Adds nothing to GimmickBaseController, so pins use only the base behaviour.
 */
using UnityEngine;

public class PinController : GimmickBaseController {
	
}
