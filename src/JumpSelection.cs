/*
 * Builds the galaxy jump screen: a 64 by 64 grid of location buttons on a large map panel, labels
 * that describe whichever location GalaxyMap reports as selected, and the jump, return and close
 * actions. Start creates the buttons and keys them by "column_row". Each frame while the galaxy
 * canvas is active, Update rewrites the labels, redraws the grid only when needed and scrolls the
 * panel so the selection sits at a fixed spot. Button clicks reach SelectGalaxyLocation, which
 * parses the coordinates back out of the button name. ForceRedrawGalaxy and the cached
 * currentLocation decide when the full grid redraw runs.
 */
using UnityEngine;
using System.Collections.Generic;
using CanvasControls;
using Research;
using Map;
using SectorSystem;
using Tutorials;
using UnityEngine.UI;
using System;

public class JumpSelection : MonoBehaviour
{
    public GameObject FullGalaxyMap;

    public Button GalaxyLocationButton;
    public Text LocationText;
    public Text EventTotalText;
    public Text DifficultyText;
    public Text AlienPresence;
    public Text Ownership;
    public Text ResearchGainedText;
    public Text ResearchGainedValue;
    public Text ResearchModText;
    public Text ResearchModValue;
    public Text DistanceText;
    public Text TravelToLocationText;
    public Text TooDangerousText;
    public RawImage SelectedLocationImage;
    public RawImage SectorTravelMap;
    
    /// <summary>
    /// Keys take the form "column_row" (for example "5_7"), the same form CheckIfDrawLocations
    /// builds from GetX() and GetY() and passes to GalaxyMap.
    /// </summary>
    public Dictionary<string, Button> GalaxyLocationButtons = new Dictionary<string, Button>();

    /// <summary>
    /// Holds the selection seen at the last grid redraw, so a different selection from GalaxyMap
    /// triggers the next redraw.
    /// </summary>
    private MapLocation currentLocation = null;
    /// <summary>
    /// Set whenever the grid may be stale (canvas hidden, jump made, map closed) and cleared after
    /// the next active frame, so the first frame after reopening always redraws.
    /// </summary>
    private Boolean ForceRedrawGalaxy = true;

    // Use this for initialization
    void Start()
    {
        Vector3 location = new Vector3(16, -16, 0);

        var galaxyBG = GameObject.Find("GalaxyFullMap");
        
        for (int i = 0; i < 64; i++)
        {
            for (int j = 0; j < 64; j++)
            {
                // Cells are 64 units apart with a 32 offset to their centres, and rows count
                // downward from 4096: column 0, row 0 sits at (32, 4064) and column 63, row 63 at
                // (4064, 32).
                location.x = (j * 64) + 32;
                location.y = (i * -64) - 32 + 4096;
                Button button = Instantiate(GalaxyLocationButton, GalaxyLocationButton.transform.position, Quaternion.identity) as Button;

                button.transform.SetParent(FullGalaxyMap.transform);
                button.transform.localPosition = new Vector3(location.x, location.y);
                button.transform.localScale = new Vector3(1f, 1f, 1f);
                // The name carries the column and then the row after underscores, and
                // SelectGalaxyLocation depends on this layout to recover the coordinates.
                button.name = String.Format("galaxyLocation_{0}_{1}", j, i);
                GalaxyLocationButtons.Add(j + "_" + i, button);
            }
        }

        // Runs only after all 4096 buttons are registered in GalaxyLocationButtons.
        GalaxyMap.InitializeGalaxyMap();
    }

    // Update is called once per frame
    void Update()
    {
        MapLocation selectedLocation = GalaxyMap.GetSelectedLocation();
        
        if (CanvasController.IsGalaxyCanvasActive())
        {
            // Cleared every frame, so the warning stays only while the failed-location branch
            // below keeps setting it.
            TooDangerousText.text = string.Empty;
            LocationText.text = selectedLocation.GetLocationText();
            EventTotalText.text = selectedLocation.GetEventTotal();
            DifficultyText.text = selectedLocation.GetDifficulty();
            AlienPresence.text = selectedLocation.GetAlienPresence();
            Ownership.text = selectedLocation.GetOwnership();
            DistanceText.text = GalaxyMap.GetDistanceFromLocation();
            ResearchGainedText.text = ResearchSystem.GetPendingResearchPoints().ToString();
            ResearchGainedValue.text = ResearchSystem.GetPendingResearchPoints().ToString();
            // Adds 100 to the cleared-sector bonus, so a bonus of 15 displays 115.
            ResearchModText.text = (100 + SectorManager.GetClearedBonus()).ToString();
            ResearchModValue.text = (100 + SectorManager.GetClearedBonus()).ToString();

            if (GalaxyMap.IsEarthSelected())
            {
                SelectedLocationImage.texture = GalaxyMap.EarthBGTexture;
                // Checks the ship's actual location, not the selection, to choose between the two
                // Earth labels.
                if (currentLocation != null && GalaxyMap.GetCurrentLocation().IsEarth)
                {
                    TravelToLocationText.text = "Already At Earth";
                }
                else
                {
                    TravelToLocationText.text = "Return To Earth";
                }
            }
            else
            {
                SelectedLocationImage.texture = GalaxyMap.GetBackgroundImage(selectedLocation.GetBackgroundImageId());
                // The checks run in order, so a selected location that is also the current one
                // reads "At Location" even if it is failed or cleared.
                if (GalaxyMap.GetSelectedLocation() == GalaxyMap.GetCurrentLocation())
                {
                    TravelToLocationText.text = "At Location";
                }
                else if (GalaxyMap.GetSelectedLocation().IsFailed())
                {
                    TravelToLocationText.text = "Too Dangerous";
                    TooDangerousText.text = "TOO\nDANGEROUS";
                }
                else if (GalaxyMap.GetSelectedLocation().IsCleared())
                {
                    TravelToLocationText.text = "Sector Cleared";
                }
                else
                {
                    TravelToLocationText.text = "Travel To Location";
                }

            }

            // The redraw runs before centring, and ForceRedrawGalaxy is cleared only afterwards,
            // so each forced redraw happens once.
            CheckIfDrawLocations();
            CenterLocation(GalaxyMap.GetSelectedLocation().GetX(), GalaxyMap.GetSelectedLocation().GetY());
            ForceRedrawGalaxy = false;
        }
        else
        {
            ForceRedrawGalaxy = true;
        }
    }

    private void CheckIfDrawLocations()
    {
        // Redraws when nothing has been drawn yet, when the selection changed, when the last drawn
        // location has since been cleared but its button still lacks the completed sprite, or when
        // a redraw was forced.
        if (currentLocation == null ||
            currentLocation != GalaxyMap.GetSelectedLocation() ||
            (currentLocation.IsCleared() &&
            GalaxyLocationButtons[currentLocation.GetX() + "_" + currentLocation.GetY()].GetComponent<Image>().sprite !=
            GalaxyMap.CompletedLocationSprite) ||
            ForceRedrawGalaxy)
        {
            foreach (var button in GalaxyLocationButtons)
            {
                // Only cells that GalaxyMap accepts as travel targets stay visible, and child
                // objects show only on the selected cell.
                button.Value.gameObject.SetActive(GalaxyMap.CheckValidTravelLocation(button.Key));
                
                foreach (Transform child in button.Value.transform)
                {
                    child.gameObject.SetActive(GalaxyMap.IsSelectedLocation(button.Key));
                }

                // Hidden cells keep their old sprite until they are visible in a later redraw.
                if (button.Value.gameObject.activeSelf)
                {
                    button.Value.gameObject.GetComponent<Image>().sprite = GalaxyMap.UpdateSelectionImage(button.Key);
                }
            }

            currentLocation = GalaxyMap.GetSelectedLocation();
        }
    }

    public void OnJumpSelection()
    {
        // Nothing happens when Earth is selected while already there, or when the selected
        // location is the current one, cleared or failed.
        if (GalaxyMap.IsEarthSelected())
        {
            if (!SectorManager.IsAtEarth())
            {
                ReturnToEarth();
                SectorTravelMap.texture = SelectedLocationImage.texture;
            }
        }
        else if (GalaxyMap.GetSelectedLocation() != GalaxyMap.GetCurrentLocation() &&
            !GalaxyMap.GetSelectedLocation().IsCleared() &&
            !GalaxyMap.GetSelectedLocation().IsFailed())
        {
            // The ship layout is saved before the jump, and only when leaving from Earth.
            if (SectorManager.IsAtEarth())
            {
                shipSelection.battleships.SavePreviousShipLayout();
            }

            // Passes both the texture form and the sprite form of the selected location's
            // background.
            SectorManager.JumpLocation(
                GalaxyMap.GetBackgroundImage(
                        GalaxyMap.GetSelectedLocation()
                        .GetBackgroundImageId()),
                GalaxyMap.GetBackgroundSpriteImage(
                        GalaxyMap.GetSelectedLocation()
                        .GetBackgroundImageId()));
            
            SectorTravelMap.texture = SelectedLocationImage.texture;

            // Forcing a redraw makes the grid reflect the new position the next time the canvas is
            // active.
            ForceRedrawGalaxy = true;

            TutorialManager.CompleteTutorialObjective(TutorialObjectives.SelectGalaxyLocation);
        }
    }

    public void ReturnToEarth()
    {
        SectorManager.ReturnToEarth();
        ForceRedrawGalaxy = true;
    }

    public void CloseGalaxyMap()
    {
        ForceRedrawGalaxy = true;
        // The Earth canvas comes back only when the ship is at Earth.
        CanvasController.GalaxyTravelActivation(false);
        if (SectorManager.IsAtEarth())
        {
            CanvasController.EnableEarthCanvas();  
        }
    }

    public void SelectGalaxyLocation(Button button)
    {
        // Relies on the name set in Start: "galaxyLocation_5_7" splits into three parts, giving x
        // 5 and y 7.
        string[] buttonText = button.name.Split('_');
        int x = Convert.ToInt32(buttonText[1]);
        int y = Convert.ToInt32(buttonText[2]);
        GalaxyMap.SelectLocation(x, y);

        CenterLocation(x, y);
    }

    private void CenterLocation(int x, int y)
    {
        // Puts the selected button at a fixed spot. For column x, the button's x*64+32 plus
        // -x*64+320 always gives 352. For row y, the button's -y*64+4064 plus (y-62)*64+128 always
        // gives 224. For x 5 and y 7 the map moves to (0, -3392).
        float xFullPosition = ((x * -1) * 64) + 320;
        float yFullPosition = ((-31 + (y-31)) * 64) + 128;
        FullGalaxyMap.transform.localPosition = new Vector3(xFullPosition, yFullPosition, 0);
    }
}
