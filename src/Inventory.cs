using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's rupees, bombs, keys and secondary weapons. The sword is the primary weapon; the
/// secondary one is the selected one of Bow, Boomerang and Bomb on the same object.
/// </summary>
public class Inventory : MonoBehaviour
{
    // Cleared by safe zones; while false neither weapon is used.
    public bool canAttack = true;
    private int rupees;
    private int bombs;
    private int keys;
    // Owned secondary weapons in the order they were added.
    private List<string> secondaryWeapons = new List<string>();
    private int selected;

    public int GetRupees()
    {
        return rupees;
    }

    public void AddRupees(int amount)
    {
        rupees += amount;
    }

    public int GetBombs()
    {
        return bombs;
    }

    public void AddBombs(int amount)
    {
        bombs += amount;
    }

    public int GetKeys()
    {
        return keys;
    }

    public void AddKeys(int amount)
    {
        keys += amount;
    }

    /// <summary>
    /// Each weapon is added once; the first one owned becomes the selected one.
    /// </summary>
    public void AddSecondaryWeapon(string weapon)
    {
        if (secondaryWeapons.Contains(weapon))
        {
            return;
        }
        secondaryWeapons.Add(weapon);
        if (secondaryWeapons.Count == 1)
        {
            ShowSelected();
        }
    }

    public void UsePrimaryWeapon()
    {
        if (!canAttack)
        {
            return;
        }
        GetComponent<Sword>().Use();
    }

    public void UseSecondaryWeapon()
    {
        if (!canAttack || secondaryWeapons.Count == 0)
        {
            return;
        }
        string weapon = secondaryWeapons[selected];
        if (weapon == "Bow")
        {
            GetComponent<Bow>().Use();
        }
        else if (weapon == "Boomerang")
        {
            GetComponent<Boomerang>().Use();
        }
        else
        {
            GetComponent<Bomb>().Use();
        }
    }

    // Selects the next owned weapon, wrapping back to the first.
    public void CycleSecondaryWeapon()
    {
        if (secondaryWeapons.Count == 0)
        {
            return;
        }
        selected = (selected + 1) % secondaryWeapons.Count;
        ShowSelected();
    }

    // The HUD shows the selection where it is in the scene.
    private void ShowSelected()
    {
        foreach (SecondaryImage image in FindObjectsOfType<SecondaryImage>())
        {
            image.ChangeImage(secondaryWeapons[selected]);
        }
    }
}
