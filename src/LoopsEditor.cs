/*
 * Declares a plain class with no members and no Unity behaviour.
 */
using UnityEngine;

public class LoopsEditor {
}
