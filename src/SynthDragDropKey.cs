/*
 * Declares a UIDragDropItem subclass with no members of its own.
 */
using UnityEngine;
using DC.Define;
using RALNEZO.Content;
using RALNEZO.Content.Instance;

namespace RALNEZO
{
    public class SynthDragDropKey : UIDragDropItem
    {
    }
}
