/*
 * Subclass of Attributes that adds no members and behaves exactly like it.
 */
using UnityEngine;

namespace Framework.StatSystem
{
    public class NullAttributes : Attributes
    {
    }
}
