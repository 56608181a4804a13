/*
 * Starts the game music and shows at most one maintenance warning on the main menu. The stored
 * warning string is split on '-' into flags, and the first flag equal to "1" picks the message by
 * its position and ends the search. When a warning is shown, the text and icon are moved left
 * together by half the text's rendered width plus the icon's local x.
 */
using UnityEngine;
using System;

public class ConfigMainMenu : MonoBehaviour
{
    public const string WARNING_BRAKES = "REVISÃO DOS FREIOS";
    public const string WARNING_OIL_CHANGE = "REVISÃO DO ÓLEO";
    public const string WARNING_TIRES = "REVISÃO DOS PNEUS";
    public const string WARNING_CHAIN_LUB = "REVISÃO DA LUBRIFICAÇÃO DA CORRENTE";

    public const int DAYS_TO_UPDATE_KM = 150;
    public const int DAYS_TO_REVISION = 150;

    public GameObject warning;
    public TextMesh textWarning;
    public GameObject iconWarning;

    private bool hasWarning;

	// Use this for initialization
	void Start () {
        ManagerAudio.Instance.PlayMusic(ManagerAudio.MusicType.Game);

        // Position decides the message: index 0 brakes, 1 oil, 2 tires, 3 chain lubrication; a "1"
        // at index 4 or later throws.
        string[] vet = ManagerStorage.Instance.GetMainMenuWarnings().Split('-');
        for (int i = 0; i < vet.Length; i ++)
        {
            if (vet[i] == "1")
            {
                this.hasWarning = true;

                // Set message
                switch (i)
                {
                    case 0:
                        this.textWarning.text = WARNING_BRAKES;
                        break;

                    case 1:
                        this.textWarning.text = WARNING_OIL_CHANGE;
                        break;

                    case 2:
                        this.textWarning.text = WARNING_TIRES;
                        break;

                    case 3:
                        this.textWarning.text = WARNING_CHAIN_LUB;
                        break;
                    
                    default:
                        throw new Exception("!!! ERRO !!! ConfigMainMenu - Warning index inexistente");
                }

                // Break
                break;
            }
        }

        // Check if has any warning
        if (this.hasWarning)
        {
            // Enable warning
            this.warning.SetActive (true);

            // Get text size
            float textSize = textWarning.renderer.bounds.size.x;
            // Example: text 4 units wide and an icon at local x 1 move both left by 2 + 1 = 3
            // units.
            textSize /= 2f;

            // Get icon pos
            float iconPos = iconWarning.transform.localPosition.x;

            // Update new positions
            textWarning.transform.localPosition = new Vector3 (textWarning.transform.localPosition.x - textSize - iconPos, textWarning.transform.localPosition.y, textWarning.transform.localPosition.z);
            iconWarning.transform.localPosition = new Vector3 (iconWarning.transform.localPosition.x - textSize - iconPos, iconWarning.transform.localPosition.y, iconWarning.transform.localPosition.z);
        }
	}
}
