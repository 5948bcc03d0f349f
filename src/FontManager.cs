/*
 * Exposes the inspector-assigned littleFontData and bigFontData font assets through read-only
 * properties on the shared manager.
 */
using UnityEngine;

public class FontManager : AbstractManager<FontManager>
{
    [SerializeField]
    private tk2dFontData littleFontData;
    [SerializeField]
    private tk2dFontData bigFontData;

    public tk2dFontData LittleFont { get { return littleFontData; } }
    public tk2dFontData BigFontData { get { return bigFontData; } }
}
