using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class WeaponPanel : MonoBehaviour
{
    public Text txtGold;

    void Awake()
    {
        txtGold.text = DataManager.Instance.Gold.ToString();
    }

    // Unlocks the free weapons and equips one weapon of each type that has none equipped,
    // preferring an unlocked one.
    public void InitFirstGameWeaponDefState()
    {
        DataManager data = DataManager.Instance;
        WeaponItem[] items = GetComponentsInChildren<WeaponItem>(true);
        foreach (WeaponItem item in items.Where(m => m.Free))
            data.SetWeaponLockState(item.Name, false);
        foreach (IGrouping<int, WeaponItem> type in items.GroupBy(m => m.WeaponType))
        {
            if (!type.Any(m => data.GetWeaponEquipedState(m.Name)))
                data.SetWeaponEquipedState(type.OrderBy(m => data.GetWeaponLockState(m.Name)).First().Name, true);
        }
    }
}
