/*
 * Lists rope constraint choices, three axis pairs or None, and is serializable so Unity can store
 * it.
 */
using UnityEngine;

[System.Serializable]
public enum RopeConstraint { X_Y, Y_Z, Z_X, None }
