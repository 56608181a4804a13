/*
 * Shows the stored fuel-consumption history as a scrollable immediate-mode GUI window, with drag
 * and inertial scrolling. Start sizes the window and columns from the screen height, and the
 * entries are loaded from PlayerPrefs through Util, sorted newest first. Update turns a press
 * inside the window into a drag on scrollPosition.y; on release it becomes a per-frame speed that
 * fades out. OnGUI then draws the list at that offset. A row's button hides this panel, finds the
 * matching stored entry by value and passes it, with its stored index, to
 * ConfigFuelConsumption.EditHistoric.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

public class ConfigHistoric : MonoBehaviour
{
	// Constants
	public const float DELTA_STEP = 0.9f;
	public const float DELTA_MIN = 0.3f;

	// Vector2 to control the scrollbar.
	private Vector2 scrollPosition = new Vector2();
	// Initial position.
	private float posInitialX;
	private float posInitialY;
	// Size to use in scrollview.
	private float sizeX;
	private float sizeY;
	// Style font.
	public GUIStyle styleFont;
	public GUIStyle styleFontBlank;

	// Inertia movement.
	private bool hasInertia = false;
	/// <summary>
	/// Set on each press; drag and release only act when the press began inside the window, so a
	/// drag that starts outside and slides in is ignored.
	/// </summary>
	private bool wasButtonDownOnScrollview = false;
	private float YInitial;
	/// <summary>
	/// Pointer y of the last held frame; the release uses it to get the movement of the final frame
	/// as the inertia speed.
	/// </summary>
	private float YIntermediate;
	private float YFinal;
	private float deltaY;
	/// <summary>
	/// Scroll offset at the press; each held frame sets the offset to this plus the pointer's
	/// travel, so the list stays fixed to the pointer.
	/// </summary>
	private float scrollPositionInitial;

	// Progress bar.
	private float progressBarX;

	// Variable to separate title and ranking.
	public Sprite spriteSeparator;
	private float titleSeparatorX;
	private float titleSeparatorY;
	
	// GUI position
	private float widthXData;
	private float widthXFuel;
	private float widthXKmL;
	private float widthXTextBlank;
	private float widthXKm;
	private float widthYSpace;

    /// <summary>
    /// Sorted copy drawn by OnGUI; its order differs from the stored list, so a row is matched back
    /// by value in StoredIndex.
    /// </summary>
    private List<HistoricEntry> consumptionHistoric;

    // Button
    public Sprite spriteButtonClose;
    public GUIStyle styleButtonClose;
    private float spriteButtonCloseSize;

    public bool historicActive = true;

    void Start()
    {
        // Initialize position.
        posInitialX = Screen.width / 2 - Screen.height * 60f / 100f / 2;
        posInitialY = Screen.height * 30f / 100f;

        // Initialize size.
        sizeX = Screen.height * 96f / 100f;
        sizeY = Screen.height * 44f / 100f;

        // Progress bar.
        progressBarX = Screen.width * 2f / 100f;
        progressBarX *= 1.1f;

        // Ranking separator.
        titleSeparatorX = sizeX * 0.95f;
        titleSeparatorY = Screen.height * 4f / 100f;

        // Initialize size above.
        widthXData = Screen.height * 20f / 100f;
        widthXFuel = Screen.height * 25f / 100f;
        widthXKmL = Screen.height * 21f / 100f;
        widthXTextBlank = Screen.height * 21f / 100f;
        widthXKm = Screen.height * 18f / 100f;

        // At 1080 the font is 43 (truncated from 43.2), the button 47.3 and the row gap 23.65.
        styleFont.fontSize = (int)(Screen.height * 0.04f);
        spriteButtonCloseSize = styleFont.fontSize;
        spriteButtonCloseSize *= 1.1f;

        Debug.Log("Font size: " + styleFont.fontSize);

        styleFontBlank.fontSize = (int)(Screen.height * 0.03f);

        widthYSpace = spriteButtonCloseSize / 2f;

        // Unity runs OnEnable before Start, so the list has already been loaded once when this
        // runs; OnGUI needs it non-null.
        UpdateConsumptionHistoric();
    }

    void Update()
    {
        // Inertia movement.
        if (Input.GetMouseButtonDown(0))
        {
			// A new press stops any running inertia, so a tap halts a coasting list.
			hasInertia = false;

            // Check if mouse is down inside the scrollview rectangle.
            wasButtonDownOnScrollview = IsInsideScrollview();

            if (wasButtonDownOnScrollview)
            {
                YInitial = Input.mousePosition.y;
                scrollPositionInitial = scrollPosition.y;
            }
        }
        else if(Input.GetMouseButton(0))
        {
            if (wasButtonDownOnScrollview)
            {
                YIntermediate = Input.mousePosition.y;
                // Pointer y grows upwards, so dragging up by 50 pixels adds 50 to the offset and
                // the rows move up with the pointer.
                scrollPosition.y = scrollPositionInitial + (Input.mousePosition.y - YInitial);
            }
        }
        else if(Input.GetMouseButtonUp(0))
        {
            if (wasButtonDownOnScrollview)
            {
                hasInertia = true;
                YFinal = Input.mousePosition.y;

                // Example: y 400 on the last held frame and 412 at release give 12 pixels per
                // frame of inertia.
                deltaY = YFinal - YIntermediate;
            }
        }
		
		// The step is added before damping; a zero speed goes to the else branch and ends the
		// inertia after a zero step.
		if(hasInertia)
		{
            // Move the scrolgbar
			scrollPosition.y += deltaY;

            // Decrease the deltaY
            deltaY *= DELTA_STEP;

            // Check results
            if (deltaY > 0)
            {
                if (deltaY < DELTA_MIN)
                {
                    hasInertia = false;
                }
            }
            else
            {
                if (deltaY > -DELTA_MIN)
                {
                    hasInertia = false;
                }
            }
		}
    }

    void OnGUI()
    {
        if (historicActive)
        { 
            // Window id 0 with no title and no style shows only the scroll view, and its rectangle
            // is the one IsInsideScrollview tests.
            GUI.Window(0, new Rect(posInitialX, posInitialY, sizeX, sizeY), (i) =>
            {
                scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUIStyle.none,
                GUILayout.Width(sizeX), GUILayout.Height(sizeY));

                GUILayout.BeginVertical();

                for (int i2 = 0; i2 < consumptionHistoric.Count; i2++)
                {
                    HistoricEntry x = consumptionHistoric[i2];

                    // Entries holding the TEXT_BLANK marker have no figure to parse and show
                    // TEXT_BLANK_SUB in the smaller font; every other entry goes through
                    // float.Parse.
                    if (x.kmPerLitter == ConfigFuelConsumption.TEXT_BLANK)
                    {
                        GUILayout.Space(widthYSpace);

                        GUILayout.BeginHorizontal();

                        GUILayout.Label(x.date.ToString("dd/MM"), styleFont, GUILayout.Width(widthXData));

                        GUILayout.Label(x.fuelType, styleFont, GUILayout.Width(widthXFuel));

                        GUILayout.Label(x.kms.Replace('.', ','), styleFont, GUILayout.Width(widthXKm));

                        GUILayout.Label(ConfigFuelConsumption.TEXT_BLANK_SUB, styleFontBlank, GUILayout.Width(widthXTextBlank));

                        if (GUILayout.Button(spriteButtonClose.texture, styleButtonClose, GUILayout.MaxWidth(spriteButtonCloseSize), GUILayout.MaxHeight(spriteButtonCloseSize)))
                        {
                            // Hides this panel before the edit starts; the stored list is then
                            // reloaded so the index passed to EditHistoric refers to PlayerPrefs
                            // order, not display order.
                            DisableAllGameObj();

                            List<HistoricEntry> storedHistoric = Util.GetHistoricFromPlayerPrefs();
                            int index = StoredIndex(storedHistoric, x);

                            FindObjectOfType<ConfigFuelConsumption>().EditHistoric(storedHistoric[index], index);
                        }

                        GUILayout.EndHorizontal();
                    }
                    else
                    {
                        // The stored text has a dot for decimals, whatever the device's culture.
                        float kmPerLiter = float.Parse(x.kmPerLitter, CultureInfo.InvariantCulture);

                        GUILayout.Space(widthYSpace);

                        GUILayout.BeginHorizontal();

                        GUILayout.Label(x.date.ToString("dd/MM"), styleFont, GUILayout.Width(widthXData));

                        GUILayout.Label(x.fuelType, styleFont, GUILayout.Width(widthXFuel));

                        GUILayout.Label(x.kms.Replace('.', ','), styleFont, GUILayout.Width(widthXKm));

                        // pt-BR formatting with "n1" gives one decimal, a comma and dot grouping:
                        // 1234.56 shows as 1.234,6.
                        CultureInfo culture = new CultureInfo("pt-BR");

                        GUILayout.Label(kmPerLiter.ToString("n1", culture), styleFont, GUILayout.Width(widthXKmL));

                        if (GUILayout.Button(spriteButtonClose.texture, styleButtonClose, GUILayout.MaxWidth(spriteButtonCloseSize), GUILayout.MaxHeight(spriteButtonCloseSize)))
                        {
                            DisableAllGameObj();

                            List<HistoricEntry> storedHistoric = Util.GetHistoricFromPlayerPrefs();
                            int index = StoredIndex(storedHistoric, x);

                            FindObjectOfType<ConfigFuelConsumption>().EditHistoric(storedHistoric[index], index);
                        }

                        GUILayout.EndHorizontal();
                    }
                }

                GUILayout.EndVertical();

                GUILayout.EndScrollView();
            }, string.Empty, GUIStyle.none);
        }
    }

    void OnEnable()
    {
        // If the object is enabled, update historic.
        print("script was enabled");
        UpdateConsumptionHistoric();
    }

    /// <summary>
    /// Bounds are exclusive and turned round for bottom-up pointer coordinates; at 1080 height the
    /// pointer y must lie between 1080 - 324 - 475.2 = 280.8 and 756.
    /// </summary>
    private bool IsInsideScrollview()
    {
        // Check over x-axis
        if (Input.mousePosition.x > posInitialX)
        {
            if (Input.mousePosition.x < posInitialX + sizeX - progressBarX)
            {
                // Check over y-axis
                if (Input.mousePosition.y > Screen.height - posInitialY - sizeY)
                {
                    if (Input.mousePosition.y < Screen.height - posInitialY)
                    {
                        // The input happens at the rect of scrollview.
                        return true;
                    }

                }
            }
        }

        // The input happen outside the rect of the scrollview.
        return false;
    }

    // A row's place in the sorted display list may differ from its place in the stored list, so
    // the stored entry is looked up by its values.
    private static int StoredIndex(List<HistoricEntry> stored, HistoricEntry row)
    {
        // Compares date, fuel type, kms, liters and tank, not the km/l text; with duplicate
        // entries the first stored one is returned.
        return stored.FindIndex(he => he.date == row.date && he.fuelType == row.fuelType && he.kms == row.kms && he.liters == row.liters && he.tank == row.tank);
    }

    public void UpdateConsumptionHistoric()
    { 
        consumptionHistoric = new List<HistoricEntry>();

        List<HistoricEntry> storedHistoric = Util.GetHistoricFromPlayerPrefs();

        for (int i = 0; i < storedHistoric.Count; i++)
        {
            consumptionHistoric.Add(storedHistoric[i]);
        }

        // Newest first; entries with the same date are ordered by km, the highest first.
        consumptionHistoric = Util.NewestFirst(consumptionHistoric);
    }

    public void DisableAllGameObj()
    {
        historicActive = false;

        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    public void EnableAllGameObj()
    {
        // This object itself stayed active, so OnEnable does not fire; reloading here shows
        // entries changed during the edit.
        UpdateConsumptionHistoric();

        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(true);
        }

        historicActive = true;
    }
}
