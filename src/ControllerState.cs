/*
 * Three controller states; Null, numbered 0, is the default value.
 */
using UnityEngine;

public enum ControllerState
{
    Null,
    SelectLine,
    CreateLine,
}
