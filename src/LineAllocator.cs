/*
 * Lays buildings along a straight stretch of track. For OnCross and OnInside, one call places at
 * most one building on the centre line. Other layers fill the left side at -offset and then the
 * right side at +offset, each pass repeating until posSum reaches trackLength. Each inner call
 * peeks a building and swaps in a hole-sized one near the end. It places the building either from
 * the track start along z (upright) or along a LineArc's end line, may stop where the building
 * would cross the adjoining line, and reserves it with BuildingAllocator.
 */
using UnityEngine;
using System;

namespace RALNEZO
{
    public static class LineAllocator
    {
        public static void Alloc(Define.ObjectPositionLayer layer, Cell cell, float offset, float trackLength, Transform holder, bool isUpright)
        {
            float posSum = 0.0f;

            if (Define.ObjectPositionLayer.OnCross == layer || Define.ObjectPositionLayer.OnInside == layer)
            {
                // The return value is added but no loop follows, so only one building is tried.
                posSum += Alloc(layer, cell, 0.0f, trackLength, holder, 0.0f, ref posSum, isUpright);
            }
            else
            {
                for (; posSum < trackLength;)
                {
                    // Side buildings are turned 90 degrees about the up axis, in opposite
                    // directions on the two sides.
                    posSum += Alloc(layer, cell, -offset, trackLength, holder, 90.0f, ref posSum, isUpright);
                }

                posSum = 0;

                for (; posSum < trackLength;)
                {
                    posSum += Alloc(layer, cell, offset, trackLength, holder, -90.0f, ref posSum, isUpright);
                }
            }
        }

        /// <summary>
        /// Returns the distance to advance: trackLength ends the caller's loop, and size.x skips
        /// one width without placing.
        /// </summary>
        private static float Alloc(Define.ObjectPositionLayer layer, Cell cell, float offset, float trackLength, Transform holder, float rotateDegree, ref float posSum, bool isUpright)
        {
            var building = BuildingFactory.Inst.Peek(layer);
            if (null == building)
                return trackLength;

            if ((trackLength < posSum + building.bounds.size[0]))
            {
                // overflow 된 부분의 처리...

                int overflow = (int)(trackLength - posSum);
                // For example, trackLength 40, posSum 35 and a width of 8 overflow, so a building
                // for a hole of int(40 - 35) = 5 is requested.
                if (overflow <= 0)
                {
                    return trackLength;
                }

                var overflowBuilding = BuildingFactory.Inst.Peek(layer, ref overflow);
                if (null == overflowBuilding)
                {
                    // 홀 크기에 해당하는 모델이 없으면 성냥갑을 다 채우지 못했지만 종료하자...
                    return trackLength;
                }

                building = overflowBuilding;
            }

            var size = building.bounds.size;

            // This is half the building's width; adding it to posSum puts the building's centre
            // half a width past the last end.
            var B = building.bounds.extents;
            
            Vector3 pos;
            Quaternion quat;

            if(isUpright)
            {
                var A = cell.track.start;
                A.x += offset;
			    A.z += posSum + B[0];;

				quat = Quaternion.AngleAxis(rotateDegree, Vector3.up);

				pos = A;

                // ==================================================================
                // 셀 시작지점을 얻어서 건물 시작 지점을 다음 셀 높이 까지 설치 가능한지 체크해서 예외처리
                if ( (cell.track.clockWise && 0 < offset) || (!cell.track.clockWise && offset < 0) )
                {
                    // For the offset sign matching the turn direction, a LineArc's end line
                    // shifted by offset is tested against the building's side edge, and a crossing
                    // ends the pass.
                    if ((Define.Track.Line & cell.track.type) != 0 && (Define.Track.Arc & cell.track.type) != 0)
                    {
                        var line = cell.track as LineArc;
                        var startLine = line.startLine as Line;
                        var endLine = line.endLine as Line;
                        
                        var dir = line.center - endLine.start;
                        dir.Normalize();

                        var a1Offset = offset;
                        var a2Offset = size.z;

                        // Left-turning tracks mirror both offsets.
                        if ((Define.Track.Left & cell.track.type) != 0)
                        {
                            a1Offset *= -1;
                            a2Offset *= -1;
                        }

                        var a1 = endLine.start + dir * a1Offset;
                        var a2 = endLine.end + dir * a1Offset;

                        var a1World = (Vector2)cell.transform.TransformPoint(new Vector2( a1.x, a1.z));
                        var a2World = (Vector2)cell.transform.TransformPoint(new Vector2( a2.x, a2.z));

                        var b1World = (Vector2)cell.transform.TransformPoint(new Vector2( A.x + a2Offset, startLine.start.z));
                        var b2World = (Vector2)cell.transform.TransformPoint(new Vector2( A.x + a2Offset, A.z + size.x * 0.5f));

                        // (STL, head, STR, tail /*SBR, tail, SBL, head*/)
                        if (Utility.IsIntersectCounterClockWise(a1World, a2World, b1World, b2World))
                        {
                            return trackLength;
                        }
                    }
                }
                // ==================================================================
            }
            else
            {
                // This branch reads startLine and endLine, so the track must be a LineArc.
                var line = cell.track as LineArc;
                var startLine = line.startLine as Line;
                var endLine = line.endLine as Line;

                var dir = endLine.end - endLine.start;
                dir.Normalize();

                var dir2 = line.center - endLine.start;
                dir2.Normalize();

                // Starts at the end line's start, moved sideways by offset toward the arc centre
                // and then along the line by posSum plus half a width.
                var A = endLine.start + dir2 * offset;
                A += dir * (posSum + B[0]);

                // Buildings face toward the centre for a positive rotateDegree and away from it
                // otherwise.
                quat = Utility.DirToQuaternion(rotateDegree > 0 ? dir2 : -dir2);

                pos = A;

                // ==================================================================
                if ( (cell.track.clockWise && 0 < offset) || (!cell.track.clockWise && 0 < offset) )
                {
                    // Reached for any positive offset, whichever way the track turns.
                    if ((Define.Track.Line & cell.track.type) != 0 && (Define.Track.Arc & cell.track.type) != 0)
                    {
						var a1Offset = offset;

                        var a1End = endLine.end + dir2 * (a1Offset + size.z);

						if ((Define.Track.Left & cell.track.type) != 0)
							a1Offset *= -1;
						
                        var c = A + -dir * (size.x * 0.5f) + dir2 * size.z;

                        var a0World = (Vector2)cell.transform.TransformPoint(new Vector2( startLine.start.x + a1Offset, startLine.start.z));
                        var a1World = (Vector2)cell.transform.TransformPoint(new Vector2( startLine.end.x + a1Offset, startLine.end.z));

                        var bWorld = (Vector2)cell.transform.TransformPoint(new Vector2(c.x, c.z));
                        var cWorld = (Vector2)cell.transform.TransformPoint(new Vector2(a1End.x, a1End.z));

                        // (STL, head, STR, tail /*SBR, tail, SBL, head*/)
                        if (Utility.IsIntersectCounterClockWise(a0World, a1World, bWorld, cWorld))
                        {
                            // On a crossing this building is skipped, and the pass advances by its
                            // width without reserving it.
                            return size.x;
                        }
                    }
                }
                // ==================================================================
            }

            BuildingMemento memento;
            memento = new BuildingMemento();
            memento.prefabInfo = building;
            memento.cell = cell;
            memento.pos = pos;
            memento.rot = quat;

            BuildingAllocator.Inst.Reserve(memento);

            // posSum is a ref to the caller's variable, but the caller's posSum += expression read
            // the old value first, so, for example, posSum 10 and width 6 leave it at 16.
            posSum = size[0];

            return posSum;
        }
    }
}
