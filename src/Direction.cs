/*
 * Horizontal direction with signed values: left -1, none 0, right 1.
 */
using UnityEngine;

public enum Direction {
	left = -1,
	none = 0,
	right = 1
};
