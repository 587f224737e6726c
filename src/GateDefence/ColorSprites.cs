/*
 * In Awake, tints every SpriteRenderer on this object and its children with GameManager's
 * ColorTheme, unless the theme is exactly black or white. It then removes this component after 3
 * seconds. GameManager.instance must already exist when Awake runs.
 */
using GateDefence.Managers;
using UnityEngine;

namespace GateDefence
{
    public class ColorSprites : MonoBehaviour
    {

        void Awake()
        {
            ChangeColor();
        }

        void ChangeColor()
        {
            var sprites = GetComponentsInChildren<SpriteRenderer>();

            foreach (var sprite in sprites)
            {
                if (GameManager.instance.ColorTheme != Color.black && GameManager.instance.ColorTheme != Color.white)
                {
                    sprite.color = GameManager.instance.ColorTheme;
                }
            }

            Destroy(this, 3f);
        }
    }
}
