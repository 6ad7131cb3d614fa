/*
 * Base weapon whose Use only logs; subclasses override Use and may call base.
 */
using UnityEngine;

public class Weapons : MonoBehaviour
{
    public virtual void Use(){
        Debug.Log("Weapon used");
    }
}
