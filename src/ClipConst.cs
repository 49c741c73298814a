/*
 * Holds two audio clip names as compile-time string constants.
 */
using UnityEngine;

public class ClipConst {

    public const string Button_Water02 = "Button_Water";
    public const string Button_Water = "Button_01";
}
