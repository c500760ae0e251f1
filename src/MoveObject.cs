using UnityEngine;

/// <summary>
/// Move handle over a ship object, shown and clickable only in object-selection build mode while
/// the parent is neither deleted nor a temp object.
/// </summary>
public class MoveObject : MonoBehaviour {

	private bool IsMovementEnabled;
	private SpriteRenderer MyRenderer;
	private CircleCollider2D MyCollider;

	private GameObject parentObject;
	// Use this for initialization
	void Start () {
		MyRenderer = GetComponent<SpriteRenderer> ();
		MyCollider = GetComponent<CircleCollider2D> ();
		// Off from the start so the handle can't be clicked before the first Update decides.
		MyCollider.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (parentObject == null) 
		{
			parentObject = transform.parent.gameObject;
		}

		IsMovementEnabled = CanvasControls.CanvasController.IsBuildRoomsCanvasActive () 
			&& shipSelection.battleships.currentBuildSelection == shipSelection.BuildSelections.ObjectSelection 
				&& !parentObject.name.Contains ("deleted") &&  !parentObject.name.Contains ("temp_object");   //don't allow moving of deleted objects in count tray

		if (MyRenderer != null)
		{
			MyRenderer.enabled = IsMovementEnabled;
		}
		if (MyCollider != null )
		{
			MyCollider.enabled = IsMovementEnabled;
		}

		if (parentObject != null) 
		{
			// Example: a parent at sorting order 10 puts the handle at 16.
			MyRenderer.sortingOrder = parentObject.GetComponent<SpriteRenderer> ().sortingOrder + 6;  //make sure it's layered over its parent, sorting order actually specifies depth
		}
	}

	/// <summary>
	/// A left click on the handle destroys its parent ship object.
	/// </summary>
	private void OnLeftClick() {
		GameObject ParentObject = transform.parent.gameObject;
		if(ParentObject != null && ParentObject.GetComponent<object_script>() != null)
		{
			ParentObject.GetComponent<object_script>().DestroyShipObject(true);
		}

	}
}
