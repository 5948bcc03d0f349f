/*
 * Holds four inspector-set colors, each white by default, and returns one shared static instance
 * from GetColors.
 */
using UnityEngine;

public class AttributeColors : MonoBehaviour {
	public Color AttributeRed = Color.white;
	public  Color AttributeGreen = Color.white;
	public Color AttributeBlue = Color.white;
	public Color UnAttribute = Color.white;

    private static AttributeColors attributes = new AttributeColors();

    public static AttributeColors GetColors() {
        return attributes;
    }

}
