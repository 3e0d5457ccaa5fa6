using System;
using UnityEngine;

/**
 Four int values that define the width of the top, left, bottom, and right edges of a rectangle.

 `top`: The width of the top edge of a rectangle.

 `left`: The width of the left edge of a rectangle.

 `bottom`: The width of the bottom edge of a rectangle.

 `right`: The width of the right edge of a rectangle.
 */
[Serializable]
public class UniWebViewEdgeInsets {
	public int top;
    public int left;
    public int bottom;
    public int right;

    public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight) {
        top = aTop;
        left = aLeft;
        bottom = aBottom;
        right = aRight;
    }

	public override int GetHashCode() {
		return (top + left + bottom + right).GetHashCode();
	}

	public override bool Equals(object obj) {
		// The exact-type check means a subclass instance never equals a base instance with the
		// same four values.
		if (obj == null || GetType() != obj.GetType()) {
			return false;
		}

		UniWebViewEdgeInsets item = (UniWebViewEdgeInsets)obj;
		return top == item.top && left == item.left && bottom == item.bottom && right == item.right;
	}

	/// <summary>
	/// Both operators compare field by field through Equals; a null equals only null.
	/// </summary>
	public static bool operator==(UniWebViewEdgeInsets inset1, UniWebViewEdgeInsets inset2) {
		return object.Equals (inset1, inset2);
	}

	public static bool operator!=(UniWebViewEdgeInsets inset1, UniWebViewEdgeInsets inset2) {
		return !object.Equals (inset1, inset2);
	}
}
