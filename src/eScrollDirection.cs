    /*
     * Two scroll axes; Vertical is 0, the default value.
     */
    using UnityEngine;

public enum eScrollDirection
{
	Vertical,
	Horizon,
}
