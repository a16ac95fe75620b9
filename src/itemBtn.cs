/*
 * Groups the GameObjects that make up one item button, each unset by default.
 */
using UnityEngine;

public class itemBtn {
    public GameObject btn=null;
    public GameObject back=null;
    public GameObject sprite=null;
    public GameObject label=null;
    public GameObject mask = null;
    public GameObject light = null;
}
