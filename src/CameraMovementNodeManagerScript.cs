using System;
using UnityEngine;

/// <summary>
/// Sits on the main camera: the movement node the camera rests on, and whether the player's
/// movement controls are on.
/// </summary>
[Serializable]
public class CameraMovementNodeManagerScript : MonoBehaviour
{
	public GameObject activeMovementNode;

	public bool movementControlsActive = true;

	public virtual void ActivateMovementControls()
	{
		movementControlsActive = true;
	}

	public virtual void DeactivateMovementControls()
	{
		movementControlsActive = false;
	}
}
