/*
 * Has no members; as a dialog, it shows only by being active.
 */
using UnityEngine;

public class RubyShop : MonoBehaviour
{
}
