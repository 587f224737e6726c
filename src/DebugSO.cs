/*
 * Debug overlay that prints the first unit's icon, as text, in a 400×400 box.
 */
using GateDefence.ScriptableObjects;
using UnityEngine;

public class DebugSO : MonoBehaviour {
    public UnitsDataBase Units;

    private void OnGUI()
    {
        GUI.TextField(new Rect(0, 0, 400, 400), Units.Units[0].Icon.ToString());
    }
}
