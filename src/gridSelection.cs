using UnityEngine;
using missionTypes;

public class gridSelection : MonoBehaviour {
	private int gridX;
	private int gridY;
	private GUIStyle guiStyleFore;
	private GUIStyle guiStyleBack;

	// Use this for initialization
	void Start () {
		//set grid reference points
		string[] xAndy = name.Split('_');
		// The object name must be "<prefix>_<x>_<y>" with integer x and y.
		gridX = System.Convert.ToInt32(xAndy[1]);
		gridY = System.Convert.ToInt32(xAndy[2]);

		//setup gui styles
		guiStyleFore = new GUIStyle();
		guiStyleFore.normal.textColor = Color.white;
		guiStyleFore.alignment = TextAnchor.UpperCenter;
		guiStyleFore.wordWrap = true;

		guiStyleBack = new GUIStyle();
		guiStyleBack.normal.textColor = Color.black;
		guiStyleBack.alignment = TextAnchor.UpperCenter;
		guiStyleBack.wordWrap = true;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	//on mouse click, add this location to the travel button
	void OnMouseDown(){
		//only run this code if were creating a merchant mission
		if(missions.creatingMission){
			// Locations are passed as "x_y" strings. For example, cell 3,7 gives "3_7".
			missions.newMission.addTravelLocation(gridX + "_" + gridY);
		}
	}
}
