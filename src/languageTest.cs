/*
 * On any key press, refreshes the Text with LocalizeManager's string for LocKey.
 */
using UnityEngine;
using UnityEngine.UI;

public class languageTest : MonoBehaviour {

    public string LocKey;
    public Text LocTex;

    void Update()
    {
        if(Input.anyKeyDown)
        {
            LocTex.text = GateDefence.Managers.LocalizeManager.instance.GetLocalizedString(LocKey);
        }
    }
}
