/*
 * Drives a wall monitor whose role comes from its GameObject name. One role shows the commander
 * ship's weapon power as one of a set of gauge sprites, and the other lights up to 24 bar segments
 * for weapon output. Start picks the role and builds a ship_object bound to this GameObject.
 * Update redraws the display each frame once a commander ship exists, and a left click selects the
 * monitor as a ship object.
 */
using Globals;
using Player;
using shipObjects;
using UnityEngine;

public class LeftWallMonitor : MonoBehaviour
{
    public SpriteRenderer ChildMonitor;
    public TextMesh myMonitorText;
    private Sprite[] mySpriteStatuses;
    private bool weaponPowerMonitor = false;
    private bool weaponOutputMonitor = false;
    private System.Collections.Generic.List<SpriteRenderer> ScreenOutput = new System.Collections.Generic.List<SpriteRenderer>();
    private ship_object currentObject;

    // Use this for initialization
    void Start()
    {
        currentObject = new ship_object();

        // A name that matches neither branch leaves both flags false, so Update draws nothing.
        if (gameObject.name.Contains("WeaponPowerStatusMonitor"))
        {
            mySpriteStatuses = GlobalVariables.ScreenWeapEnergy;
            weaponPowerMonitor = true;
            // The text is hidden, but Update still writes the power value into it.
            myMonitorText.gameObject.SetActive(false);
            currentObject.name = "Weapon Power Monitor";
            currentObject.ObjectViewSelection = ObjectInteractionViews.ShipPowerMonitor;
        }
        else if (gameObject.name.Contains("WeaponOutputStatusMonitor"))
        {
            mySpriteStatuses = GlobalVariables.ScreenWeapOutput;

            // Expects 24 children named ScreenWeaponOutput_0 through ScreenWeaponOutput_23.
            for (int i = 0; i < 24; i++)
            {
                ScreenOutput.Add(gameObject.transform.Find("ScreenWeaponOutput_" + i).GetComponent<SpriteRenderer>());
            }

            myMonitorText.gameObject.SetActive(false);
            weaponOutputMonitor = true;
            currentObject.name = "Weapon Output Monitor";
            currentObject.ObjectViewSelection = ObjectInteractionViews.ShipOutputMonitor;
        }

        currentObject.setGameObject(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if (Commander.commanderShip != null)
        {
            if (weaponPowerMonitor)
            {
                var test = System.Convert.ToDouble(Commander.commanderShip.currentWeaponPower) / System.Convert.ToDouble(Commander.commanderShip.fullWeaponPower);
                // The power fraction is scaled to 0–20, rounded (Convert.ToInt32 rounds halves to
                // even) and capped at the last sprite: 7 of 10 power gives 0.7*20 = 14, so sprite
                // 14 shows.
                int spriteIndex = System.Convert.ToInt32(test * 20);
                if (spriteIndex >= mySpriteStatuses.Length)
                {
                    spriteIndex = mySpriteStatuses.Length - 1;
                }

                myMonitorText.text = Commander.commanderShip.currentWeaponPower.ToString();

                ChildMonitor.sprite = mySpriteStatuses[spriteIndex];
            }
            else if (weaponOutputMonitor)
            {
                var test = Commander.GetWeaponOutput();

                for (int i = 0; i < 24; i++)
                {
                    // Each segment stands for 10 output: segment i is lit while output/10 exceeds
                    // i, so an output of 50 lights segments 0 through 4.
                    ScreenOutput[i].enabled = (test/10) > i;
                }
            }
        }

    }

    void OnLeftClick()
    {
        // Selection works only when the loaded level index is 4 and the build-rooms canvas is
        // closed.
        if (Application.loadedLevel == 4 && !CanvasControls.CanvasController.IsBuildRoomsCanvasActive())
        {
            global::Player.commander_controls.selectShipObject(currentObject);
        }
    }
}
