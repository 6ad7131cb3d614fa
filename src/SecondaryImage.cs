/*
 * Looks up three weapon icons by name at Start, then ChangeImage shows exactly one of them, chosen
 * by the weapon string.
 */
using UnityEngine;
using UnityEngine.UI;

public class SecondaryImage : MonoBehaviour
{
    GameObject bowWeaponImage;
    GameObject bombWeaponImage;
    GameObject boomerangWeaponImage;
    Image bowImage;
    Image bombImage;    
    Image boomerangImage;    

    void Start()
    {
        // GameObject.Find returns only active objects, so these icons must be active when Start
        // runs; later only their Image components are switched on and off.
        bowWeaponImage = GameObject.Find("BowWeaponImage");
        bombWeaponImage = GameObject.Find("BombWeaponImage");
        boomerangWeaponImage = GameObject.Find("BoomerangWeaponImage");
        bowImage = bowWeaponImage.GetComponent<Image>();
        bombImage = bombWeaponImage.GetComponent<Image>();
        boomerangImage = boomerangWeaponImage.GetComponent<Image>();

        
    }

    public void ChangeImage(string weapon){
        if(weapon == "Bow"){
            bowImage.enabled = true;
            bombImage.enabled = false;
            boomerangImage.enabled = false;
        } else if(weapon == "Bomb"){
            bowImage.enabled = false;
            bombImage.enabled = true;
            boomerangImage.enabled = false;
        } else {
            bowImage.enabled = false;
            bombImage.enabled = false;
            boomerangImage.enabled = true;
        }
    }
}
