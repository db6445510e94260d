/*
 * Defines an event class with no members of its own beyond those it inherits.
 */
using UnityEngine;

public class ClientEventManagerCommonErrors : ClientEventManagerBase {
}
