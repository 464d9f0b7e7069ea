/*
 * Shows one save slot on the load screen and animates it. Init must run first, because it stores
 * the starting colors and the owning menu that UpdateSlot uses. LoadData fills the location and
 * date text and picks the slot picture from the save info. UpdateSlot fades the slot out as it
 * moves away from vertical centre and turns its slider on or off. Select and Deselect only set a
 * target x, which Update then eases toward each frame.
 */
using UnityEngine;
/// <summary>
/// Klasa odpowiadająca za wyświetlanie wszystkich danych Street passów na ekranie Load Game
/// </summary>
public class SlotData : MonoBehaviour
{
    /// <summary>
    /// Informacja  o aktualnej lokacji gracza
    /// </summary>
    public SpriteText locationText;
    /// <summary>
    /// Informacja o czasie rozgrywki
    /// </summary>
    public SpriteText dateText;
    /// <summary>
    /// Sprite, na którym znajduje się zapisany Street Pass
    /// </summary>
    public Sprite slotSprite;
    /// <summary>
    /// ID przechowywane przez Street Pass
    /// </summary>
    public int slotId;
    /// <summary>
    /// Menu obsługujące ten street pass
    /// </summary>
    public ISlotMenu menu;
    /// <summary>
    /// Informacje o akrualnie załadowanym Street passie
    /// </summary>
    public ViolettMenuScene.SaveGameInfo saveInfo;
    /// <summary>
    /// Sprawdza, czy slot jest zablokowany
    /// </summary>
    public bool isDisabled;

    /// <summary>
    /// Copies of the renderers' starting colors. UpdateSlot rewrites only their alpha each call and
    /// pushes them back to the materials.
    /// </summary>
    Color slotColor;
    Color textColor;
    Color disabledColor;
    float alfa;

    /// <summary>
    /// Tells Update to keep easing the local x toward targetPosX until it snaps.
    /// </summary>
    bool needPositionUpdate;
    bool isSelected;

    /// <summary>
    /// The rest x is captured on the first Select only, so it is wherever the slot sits at that
    /// moment. The selected x stays fixed after that.
    /// </summary>
    bool _selectInitialized;
    float normalPosX;
    float selectedPosX;
    float targetPosX;
    
    public void Init(ISlotMenu menu)
    {
        this.menu = menu;
        // Reading the renderer colors here fixes the base tint of the slot and its text for as
        // long as the object lives.
        slotColor = slotSprite.GetComponent<Renderer>().material.color;
        textColor = locationText.GetComponent<Renderer>().material.color;
        disabledColor = new Color(0.23529412f, 0.23529412f, 0.23529412f, 1);
    }

    /// <summary>
    /// Metoda Zajadująca dane z Street passa
    /// </summary>
    /// <param name="saveInfo"></param>
    public void LoadData(ViolettMenuScene.SaveGameInfo saveInfo)
    {
        this.saveInfo = saveInfo;

        // A slot that exists shows level name, date and location picture. An empty slot shows the
        // "EMPTY" label and the empty-slot frame.
        if (saveInfo.exists)
        {
            locationText.transform.localPosition = new Vector3(locationText.transform.localPosition.x, 0.8f, locationText.transform.localPosition.z);
            // The location number forms both keys. For example, location 5 gives the text key
            // "LEVEL5" and the sprite frame "3_LOC_5".
            byte locationIndex = (byte)saveInfo.location;

            locationText.Text = string.Format("{0}: {1}", Localization.current["LEVEL"], Localization.current[string.Format("LEVEL{0}", locationIndex)]);

            // The date is stored in DateTime.ToBinary form. It is converted to local time and
            // formatted with the current language's date format and culture.
            string formatedDate = System.DateTime.FromBinary(saveInfo.date).ToLocalTime().ToString(Localization.current.dateFormat, Localization.current.cultureInfo);
            dateText.Text = formatedDate;

            slotSprite.ChangeFrame(string.Format("3_LOC_{0}", locationIndex), true, true);
        }
        else
        {
            locationText.Text = Localization.current["EMPTY"];
            locationText.transform.localPosition = new Vector3(locationText.transform.localPosition.x, 0.8f, locationText.transform.localPosition.z);
            dateText.Text = string.Empty;

            slotSprite.ChangeFrame("3_SLOTPUSTY", true, true);
        }
        // Stops any running slot animation and puts the first child back at x 0, so a reloaded
        // slot starts from its rest pose.
        gameObject.GetComponent<Animation>().Stop();
        var pos = gameObject.transform.GetChild(0).transform.localPosition;
        gameObject.transform.GetChild(0).transform.localPosition = new Vector3(0, pos.y, pos.z);
    }
    /// <summary>
    /// Właściwość do odczytu wartości przezroczystości sprite'a
    /// </summary>
    public float Alfa
    {
        get { return alfa; }
    }
    /// <summary>
    /// Metoda, odświeżająca widoczność sprite'a i tekstu na slocie
    /// </summary>
    public void UpdateSlot()
    {
        // Alpha drops with distance from y 0 in world space. At y 0 it is 1, at y 5.5 it is 0.5,
        // at y 11 it is 0, and beyond 11 it goes below zero.
        alfa = 1.0f - (Mathf.Abs(slotSprite.transform.position.y) / 11.0f);
        slotColor.a = alfa;
        textColor.a = alfa;
        disabledColor.a = alfa;

        // A disabled slot draws everything in the fixed disabledColor with the same faded alpha.
        // Otherwise it uses the cached tints.
        if (isDisabled)
        {
            slotSprite.GetComponent<Renderer>().material.color = disabledColor;
            locationText.GetComponent<Renderer>().material.color = disabledColor;
            dateText.GetComponent<Renderer>().material.color = disabledColor;
        }
        else
        {
            slotSprite.GetComponent<Renderer>().material.color = slotColor;
            locationText.GetComponent<Renderer>().material.color = textColor;
            dateText.GetComponent<Renderer>().material.color = textColor;
        }

        //update button move state
        if (menu.focusedId == -1)
        {
            if (Mathf.Abs(gameObject.transform.position.y) > 7.2f)
            {
                if (menu.draggedSlot != menu.slotSlider[slotId])
                {
                    menu.slotSlider[slotId].SetEnable(false);
                }
            }
            else
            {
                menu.slotSlider[slotId].SetEnable(true);
            }
        }
    }   
    /// <summary>
    /// Metoda uruchamiająca tryb fokusował
    /// </summary>
    public void FocusOn()
    {
        Select();
    }
    /// <summary>
    /// Metoda wyłączająca tryb fokusów
    /// </summary>
    public void FocusOff()
    {
        Deselect();
    }
    /// <summary>
    /// Właściwość, sprawdzająca czy slot jest podświetlony
    /// </summary>
    public bool IsSelected
    {
        get
        {
            return isSelected;
        }
    }
    
    /// <summary>
    /// Metoda uniemożliwiająca kliknięcie w slot
    /// </summary>
    public void DisableSlot()
    {
        isDisabled = true;
    }
    /// <summary>
    /// Matoda umożliwiająca kliknięcie w slot
    /// </summary>
    public void EnableSlot()
    {
        isDisabled = false;
    }
    /// <summary>
    /// Metoda, włączająca podświetlenie slotu
    /// </summary>
    public void Select()
    {
        // Calling Select again while already selected does nothing, so the target is not reset.
        if (isSelected) return;
        if (!_selectInitialized)
        {
            _selectInitialized = true;
            normalPosX = transform.localPosition.x;
            // The selected position is 2 units left of the rest position. For example, a rest x of
            // 3 gives a selected x of 1.
            selectedPosX = normalPosX - 2.0f;
        }
        targetPosX = selectedPosX;
        isSelected = true;
        needPositionUpdate = true;
    }
    /// <summary>
    /// Metoda, wyłączająca podświetlenie slotu
    /// </summary>
    /// <param name="immediate"></param>
    public void Deselect(bool immediate = false)
    {
        // With immediate, the slot snaps to the rest x and the flags are cleared. The isSelected
        // check below then returns, so no easing starts.
        if (immediate)
        {
            Vector3 pos = transform.localPosition;
            pos.x = normalPosX;
            transform.localPosition = pos;
            isSelected = false;
            needPositionUpdate = false;
        }
        if (!isSelected) return;
        targetPosX = normalPosX;
        isSelected = false;
        needPositionUpdate = true;
    }


    void Update()
    {
        if (needPositionUpdate)
        {
            Vector3 pos = transform.localPosition;
            // Each frame closes unscaledDeltaTime × 13 of the remaining gap, which is about 22% at
            // 60 fps, and Time.timeScale has no effect. Once within 0.1 units it snaps to the
            // target and stops.
            pos.x = Mathf.Lerp(pos.x, targetPosX, Time.unscaledDeltaTime * 13.0f);
            if (Mathf.Abs(pos.x - targetPosX) < 0.1f)
            {
                pos.x = targetPosX;
                needPositionUpdate = false;
            }

            transform.localPosition = pos;
        }
    }
}
