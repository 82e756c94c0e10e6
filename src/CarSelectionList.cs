/*
 * Shows one vehicle at a time from a container and a row of skin buttons, and applies the
 * previewed skin to every vehicle's SkinModifier components. OnEnable reloads skin progress from
 * SaveSystem, sets up each button from the SkinProgressData at the same index and subscribes to
 * button events; Refresh reruns that path. Selecting an owned skin saves it, while an unowned one
 * is only previewed and resetSkinIndex keeps the last owned choice for OnDisable to restore.
 * ChangeIndex shows the vehicle at the container index and re-checks ownership against that
 * vehicle's name.
 */
using UnityEngine;
using UnityEngine.Events;
using WelbeVel.UI.Container;
using WelbeVel.ItemEditor;
using UnityEngine.UI;

public class CarSelectionList : GenericContainerBase<GameObject>
{
    /// <summary>
    /// Matched to _skins by index; OnEnable reads one button per skin, so this needs at least
    /// _skins.Length entries.
    /// </summary>
    public SkinButton[] Buttons;
    /// <summary>
    /// Added to the container in Awake, so their order is the container index, which must line up
    /// with _vehicleNames.
    /// </summary>
    public GameObject[] Vehicles;

    public Text VehicleNameLabel;
    public Text SkinNotOwnedLabel;
    private SkinProgressData[] _skins;
    private string[] _vehicleNames;
    private PlayerDataItemRepository _repository;
    /// <summary>
    /// Compared with each skin's VehicleIDs in CheckOwned.
    /// </summary>
    private string _currentSelectedVehicle;

    /// <summary>
    /// Last owned button that was applied; ChangeIndex reapplies its skin.
    /// </summary>
    private SkinButton _selectedSkinButton;
    /// <summary>
    /// Button currently previewed, which may be unowned.
    /// </summary>
    private SkinButton _highLighted;

    [ContextMenu("ClearSaveSystem")]
    void ClearSaveSystem()
    {
        SaveSystem.Clear();
    }

    /// <summary>
    /// Applies to inactive vehicles too, so switching vehicle keeps the same skin.
    /// </summary>
    private void SetSkin(int index)
    {
        foreach (var vehicle in Vehicles)
        {
            SkinModifier[] comps = vehicle.GetComponents<SkinModifier>();
            foreach (SkinModifier c in comps)
            {
                c.SetSkin(index);
            }
        }
    }

    private void SaveSkin(int index)
    {
        foreach (var vehicle in Vehicles)
        {
            SkinModifier[] comps = vehicle.GetComponents<SkinModifier>();
            foreach (SkinModifier c in comps)
            {
                c.SaveSkin(index);
            }
        }
        // Writes stored preferences to disk right after every SkinModifier has saved.
        PlayerPrefs.Save();
    }

    void OnEnable()
    {
        // Reloading on every enable picks up save changes made while this list was hidden.
        Init();

        if (_repository == null)
        {
            _repository = new PlayerDataItemRepository();
        }

        if (_vehicleNames == null)
        {
            _vehicleNames = _repository.GetAllVehicleNames();
        }


        for (int i = 0; i < _skins.Length; i++)
        {
            SkinButton button = Buttons[i];
            SkinProgressData skin = _skins[i];

            if (button != null && skin != null)
            {
				button.SetID(i);
                
                // If several skins are flagged used, the last one in the loop becomes the
                // selection.
                if (skin.IsUsed)
                {
                    _selectedSkinButton = Buttons[i];
                }

                // Other skins get their owned state per vehicle from CheckOwned in ChangeIndex.
                if (skin.IsCompletePack)
                {
                    button.SetOwnedState(skin.IsOwned);
                }

                button.SetUsedState(skin.IsUsed);
                button.SetSelectedState(skin.IsUsed);
            }
        }

        OnSelectedChanged(_selectedSkinButton);

        // Refresh runs this again, so any earlier subscription is dropped first.
        foreach (var btn in Buttons)
        {
            btn.OnSelected -= OnSelectedChanged;
            btn.OnSelected += OnSelectedChanged;
            btn.OnUsed -= OnUsedChanged;
            btn.OnUsed += OnUsedChanged;
        }
    }

    void OnDisable()
    {
        foreach (var btn in Buttons)
        {
            btn.OnSelected -= OnSelectedChanged;
            btn.OnUsed -= OnUsedChanged;
        }

        // Puts back the last owned skin, so an unowned preview does not remain on the vehicles.
        if (resetSkinIndex!=-1)
        {
            SetSkin(resetSkinIndex);
        }
    }

    /// <summary>
    /// Leaves exactly this button and its skin marked used, clearing every other entry, then
    /// persists the change.
    /// </summary>
    void OnUsedChanged(SkinButton btn)
    {
        foreach (var c in Buttons)
        {
            c.SetUsedState(false);
        }
        btn.SetUsedState(true);

        for (int i = 0; i < _skins.Length; i++)
        {
            SkinProgressData skin = _skins[i];
            if (skin != null)
            {
                skin.IsUsed = false;
            }

            if (btn.ID == i)
            {
                skin.IsUsed = true;
            }
        }

        SaveSystem.Save();
    }

    /// <summary>
    /// Example: with owned skin 2 selected, tapping unowned skin 5 shows 5 on the vehicles while
    /// resetSkinIndex stays 2, so OnDisable reapplies 2.
    /// </summary>
    void OnSelectedChanged(SkinButton btn)
    {
        foreach (var c in Buttons)
        {
            c.SetSelectedState(false);
        }

        bool owned = CheckOwned(btn.ID);

        btn.SetSelectedState(true);
        btn.SetOwnedState(owned);

        if (SkinNotOwnedLabel != null)
        {
            SkinNotOwnedLabel.enabled = !owned;
        }

        SetSkin(btn.ID);
        _highLighted = btn;

        if (owned)
        {
            SaveSkin(btn.ID);
            _selectedSkinButton = btn;

            resetSkinIndex =btn.ID;
        }
        else
        {
            resetSkinIndex =_selectedSkinButton.ID;
        }
    }

    protected override void ChangeIndex()
    {
        // The base call updates _index before it is used below.
        base.ChangeIndex();

        if (Vehicles == null || Vehicles.Length == 0)
        {
            return;
        }

        foreach (var vehicle in Vehicles)
        {
            vehicle.SetActive(false);
        }
        Vehicles[_index].SetActive(true);

        _currentSelectedVehicle = _vehicleNames[_index];

        for (int i = 0; i < _skins.Length; i++)
        {
            SkinProgressData skin = _skins[i];
            SkinButton button = Buttons[i];

            if (skin != null && button != null)
            {
                // Ownership of non-pack skins depends on the shown vehicle, so it is recomputed on
                // each vehicle change.
                bool owned = CheckOwned(i);
                button.SetOwnedState(owned);
            }
        }

        if (SkinNotOwnedLabel != null)
        {
            SkinNotOwnedLabel.enabled = !CheckOwned(_selectedSkinButton.ID);
        }

        if (VehicleNameLabel != null && _vehicleNames != null)
        {
            VehicleNameLabel.text = _currentSelectedVehicle;
        }

        // Drops any unowned preview and reapplies the saved owned skin.
        if (_highLighted != null)
        {
            _highLighted.SetSelectedState(false);
        }

        if (_selectedSkinButton != null)
        {
            SetSkin(_selectedSkinButton.ID);
        }
    }

    /// <summary>
    /// Pack skins use IsOwned; other skins count as owned only when the current vehicle's name is
    /// in VehicleIDs, e.g. VehicleIDs {"A","B"} with vehicle "B" gives true.
    /// </summary>
    private bool CheckOwned(int index)
    {
        SkinProgressData skin = _skins[index];
        if (skin != null)
        {
            string[] vehicleIDs = skin.VehicleIDs != null ? skin.VehicleIDs : new string[] { string.Empty };
            bool completePack = skin.IsCompletePack;
            if (!completePack)
            {
                foreach (var id in vehicleIDs)
                {
                    if (id == _currentSelectedVehicle)
                    {
                        return true;
                    }
                }

                return false;
            }

            return skin.IsOwned;


        }
        return false;
    }

    /// <summary>
    /// Registers vehicles before ChangeIndex can index them.
    /// </summary>
    void Awake()
    {
        foreach (var vehicle in Vehicles)
        {
            Add(vehicle);
        }
    }

    /// <summary>
    /// SaveSystem must be initialised and loaded before GetAllSkins reads from it.
    /// </summary>
    void Init()
    {
        ResourceDatabase.Init();
        SaveSystem.Init();
        SaveSystem.Load();
        _skins = SaveSystem.GetAllSkins();
    }

    public void Refresh()
    {
        OnEnable();
    }

    /// <summary>
    /// Stays -1 until the first selection, so OnDisable skips the reset.
    /// </summary>
    int resetSkinIndex= -1;
}
