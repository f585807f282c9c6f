/*
 * Fills a LineArc track for one layer: first its start line upright, then its end line along its
 * own direction, then its arc, all with the same offset.
 */
using UnityEngine;

namespace RALNEZO
{
    public static class LineArcAllocator
    {
        public static void Alloc(Define.ObjectPositionLayer layer, Cell cell, float offset, Transform holder)
        {
            var lineArc = cell.track as LineArc;

            LineAllocator.Alloc(layer, cell, offset, lineArc.startLine.lengthAbs, holder, true );
            LineAllocator.Alloc(layer, cell, offset, lineArc.endLine.lengthAbs, holder, false );

            ArcAllocator.Alloc(layer, cell, offset, holder);
        }
    }
}
