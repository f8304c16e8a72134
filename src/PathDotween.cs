/*
 * Holds fixed waypoint lists as public static arrays, so they can be read through the class
 * without any instance of this component. Every list except path_Four comes as a _left/_right
 * pair, and every point has z = 0. Because they are shared static arrays, changing an element
 * changes it for every reader.
 */
using UnityEngine;

public class PathDotween : MonoBehaviour {

	/// <summary>
	/// Both arrays of a pair start at the same point and differ only in where they end. For
	/// example, path_one_left and path_one_right both begin at (-0.09, -1.34).
	/// </summary>
	public static Vector3[] path_one_left = new Vector3 [] {
		new Vector3 (-0.09f, -1.34f, 0),
		new Vector3 (0.8f, -1, 0)

	};


	public static Vector3[] path_one_right = new Vector3 [] {
		new Vector3 (-0.09f, -1.34f, 0),
		new Vector3 (-0.42f, -1.15f, 0)

	};

	public static Vector3[] path_two_left = new Vector3 [] {
		new Vector3 (-0.09f, -1.34f, 0),
		new Vector3 (0.39f, -1.15f, 0)

	};

	public static Vector3[] path_two_right = new Vector3 [] {
		new Vector3 (-0.09f, -1.34f, 0),
		new Vector3 (-0.8f, -1, 0)

	};

	public static Vector3[] path_three_left = new Vector3 [] {
		new Vector3 (0.03f, -0.7f, 0),
		new Vector3 (0.64f, -0.42f, 0)

	};
	public static Vector3[] path_three_right = new Vector3 [] {
		new Vector3 (0.03f, -0.7f, 0),
		new Vector3 (-0.85f, -0.3f, 0)

	};

	/// <summary>
	/// This is the only four-point list. It stays on x = 0, rises from the origin through y = 0.4
	/// to y = 0.6, then drops back to y = 0.2 rather than returning to 0.
	/// </summary>
	public static Vector3[] path_Four = new Vector3 [] {
		new Vector3 (0, 0,0),
		new Vector3 (0, 0.4f,0),
		new Vector3(0,0.6f,0),
		new Vector3 (0, 0.2f,0)
	};


	public static Vector3[] path_five_left = new Vector3 [] {
		new Vector3 (0.22f, -0.77f, 0),
		new Vector3 (1.05f, -0.4f, 0)
	};

	public static Vector3[] path_five_right = new Vector3 [] {
		new Vector3 (0.22f, -0.77f, 0),
		new Vector3 (-1.42f, 0.06f, 0)
	};

	public static Vector3[] path_six_left = new Vector3 [] {
		new Vector3 (0.04f, -0.67f, 0),
		new Vector3 (0.83f, -0.46f, 0)
	};

	public static Vector3[] path_six_right = new Vector3 [] {
		new Vector3 (0.04f, -0.67f, 0),
		new Vector3 (-0.78f, -0.55f, 0)

	};

	public static Vector3[] path_seven_left = new Vector3 [] {
		new Vector3 (0.04f, -0.67f, 0),
		new Vector3 (0.6f, -0.5f,0)

	};

	public static Vector3[] path_seven_right = new Vector3 [] {
		new Vector3 (0.04f, -0.67f, 0),
		new Vector3 (-1.07f, -0.46f, 0)
	};
	 
	public static Vector3[] path_eight_left = new Vector3 [] {
		new Vector3 (-0.3f, -.76f, 0),
		new Vector3 (0.09f, -0.65f, 0)
	};

	public static Vector3[] path_eight_right = new Vector3 [] {
		new Vector3 (-0.3f, -.76f, 0),
		new Vector3 (-.84f, -0.53f, 0)
	};


	public static Vector3[] path_nine_left = new Vector3 [] {
		new Vector3 (-0.97f, -.6f, 0),
		new Vector3 (-0.11f, -0.77f, 0)
	};

	public static Vector3[] path_nine_right = new Vector3 [] {
		new Vector3 (-0.97f, -.6f, 0),
		new Vector3 (-1.28f, -0.22f, 0)
	};


	/// <summary>
	/// In the pairs one through nine, the _left end has a larger x than the shared start and the
	/// _right end a smaller one. This pair reverses that: from 0.7, _left ends at 0.39 and _right
	/// at 1.28.
	/// </summary>
	public static Vector3[] path_ten_left = new Vector3 [] {
		new Vector3 (0.7f, -.7f, 0),
		new Vector3 (0.39f, -0.77f, 0)
	};

	public static Vector3[] path_ten_right = new Vector3 [] {
		new Vector3 (0.7f, -.7f, 0),
		new Vector3 (1.28f, -0.22f, 0)
	};
}
