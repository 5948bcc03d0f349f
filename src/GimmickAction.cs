/*
 * Holds one callback that other gimmick components assign and invoke when needed.
 */
using UnityEngine;

public class GimmickAction : MonoBehaviour {

	public System.Action ActionEvent;

}
