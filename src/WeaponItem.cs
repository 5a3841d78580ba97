/*
 * Shows one weapon entry's stats and price, and its lock and equipped icons. Both icons come from
 * DataManager, looked up by the Name string, so Name must match the key DataManager uses.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponItem : MonoBehaviour
{
    public int Ammo;
    public int DMG;
    public Image Equiped;
    public int Frate;
    public bool Free;
    public Image Lock;
    public string Name;
    public GameObject Prefab;
    public int Price;
    public Image Select;
    public int WeaponType;

    // Start is called before the first frame update
    void Start()
    {
        UpdateState();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Runs from Start and is public, so it can refresh both icons after the saved state changes.
    /// </summary>
    public void UpdateState()
    {
        var state = DataManager.Instance.GetWeaponLockState(Name);
        Lock.gameObject.SetActive(state);

        bool equip = DataManager.Instance.GetWeaponEquipedState(this.Name);
        SetEquipState(equip);
    }

    /// <summary>
    /// Only toggles the icon and writes nothing back to DataManager.
    /// </summary>
    public void SetEquipState(bool e)
    {
        Equiped.gameObject.SetActive(e);
    }
}
