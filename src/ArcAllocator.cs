/*
 * Places buildings along a curved track piece, using either the arc itself or the arc inside a
 * LineArc. Alloc derives arcs parallel to the track. For the OnCross and OnInside layers it makes
 * one arc with each end pushed out by the radius along its centre direction. For other layers it
 * makes one arc pushed out by the offset (convex side) and one pulled in by it (concave side).
 * Each side loop peeks a building from BuildingFactory and hands it to AllocateOrReplace. That
 * method lays the building as a chord from the ref lastPos, reserves it with BuildingAllocator and
 * advances lastPos, so buildings follow each other end to end until the arc runs out.
 */
using UnityEngine;

namespace RALNEZO
{
    public static class ArcAllocator
    {
        public static void Alloc( Define.ObjectPositionLayer layer, Cell cell, float offset, Transform holder)
        {
            Arc arc = null;

            if (cell.track.GetType() == typeof(LineArc))
            {
                var lineArc = cell.track as LineArc;
                arc = lineArc.arc as Arc;
            }
            else if( cell.track.GetType() == typeof(Arc))
            {
                arc = cell.track as Arc;
            }
            else
            {
                // Any other track type is rejected here, so the cell's track must be exactly Arc
                // or LineArc; subclasses do not match the GetType comparison.
                Evaluation.ASSERT(false, "Invalid cell type here : "+cell.track.GetType());
                return;
            }

            var arcCenter = arc.center;
            var arcStart = arc.start;
            var arcEnd = arc.end;

            // These are unit vectors from the centre to each end; scaling them by offset moves an
            // end point radially, away from the centre when added and toward it when subtracted.
            var vecCenterToStart = arcStart - arcCenter;
            vecCenterToStart.Normalize();

            var vecCenterToEnd = arcEnd - arcCenter;
            vecCenterToEnd.Normalize();

            var offsetStart = arcStart + vecCenterToStart * offset;
            var offsetEnd = arcEnd + vecCenterToEnd * offset;

            var concaveOffsetStart = arcStart - vecCenterToStart * offset;
            var concaveOffsetEnd = arcEnd - vecCenterToEnd * offset;

            var insideStart = arcStart + vecCenterToStart * arc.radius;
            // The end point is pushed along the end direction.
            var insideEnd = arcEnd + vecCenterToEnd * arc.radius;
            
            Vector3 lastPos;

            if( Define.ObjectPositionLayer.OnCross == layer || Define.ObjectPositionLayer.OnInside == layer )
            {
                lastPos = insideStart;

                Arc offsetArc = new Arc(arcCenter, insideStart, insideEnd, arc.type);
                AllocateConvexSide(layer, cell, offset, offsetArc, holder, ref lastPos);                            
            }
            else
            {
                lastPos = offsetStart;

                Arc offsetArc = new Arc(arcCenter, offsetStart, offsetEnd, arc.type);
		        AllocateConvexSide(layer, cell, offset, offsetArc, holder, ref lastPos);

                lastPos = concaveOffsetStart;   // new lastPos;

                // Reuses the same Arc object, resetting its points to the concave ones after the
                // convex pass has finished with it.
                offsetArc.Set(arcCenter, concaveOffsetStart, concaveOffsetEnd);
                AllocateConcaveSide(layer, cell, offset, offsetArc, holder, ref lastPos);
            }
            
        }

        private static void AllocateConcaveSide(Define.ObjectPositionLayer layer, Cell cell, float offset, Arc arc, Transform holder, ref Vector3 lastPos)
        {
            BuildingPrefab building = null;

            // Repeats until AllocateOrReplace reports the side full, or until the factory has
            // nothing for this layer.
            do
            {
                building = BuildingFactory.Inst.Peek(layer);

                if (building == null)
                    break;

            } while (!AllocateOrReplace(layer, ref building, cell, offset, arc, holder, ref lastPos, false));
        }

        private static void AllocateConvexSide(Define.ObjectPositionLayer layer, Cell cell, float offset, Arc arc, Transform holder, ref Vector3 lastPos)
        {
            BuildingPrefab building = null;

            // Same loop as the concave side, differing only in the convex flag, which changes how
            // each building is turned and placed.
            do
            {
                building = BuildingFactory.Inst.Peek(layer);

                if (building == null)
                    break;

            } while (!AllocateOrReplace(layer, ref building, cell, offset, arc, holder, ref lastPos, true));
        }

        /// <summary>
        /// Returns true to stop the caller's loop and false to ask for another building; a null
        /// building or one without a prefab returns false, so the caller simply peeks again.
        /// </summary>
        private static bool AllocateOrReplace(Define.ObjectPositionLayer layer, ref BuildingPrefab building, Cell cell, float offset, Arc arc, Transform holder, ref Vector3 lastPos, bool convex)
        {
            if (null == building || (Object)null == building.prefab)
                return false;

                var size = building.bounds;
                var beforeVec = lastPos;
                // The x size of the bounds is the building's width and is used as the chord length
                // along the arc.
                var beforeChord = size.size[0];

                // A chord can be at most the diameter, so, for example, radius 3 and width 6 end
                // the side without placing anything.
                if (arc.radius * 2 <= beforeChord)
                {
                    return true;
                }

                var currVec = Utility.CalcChordEnd(arc, beforeVec, beforeChord);

                // The chord ends past the arc's end when no distance along the arc remains.
                if( arc.Remained(currVec) < 0f )
                {
                    // lastPos 값이 overflow를 감안해서 갱신하여야 한다.
                    var overflow = (int)(Mathf.Abs(arc.end.x) - Mathf.Abs(beforeVec.x));

                    // overflow is the truncated x span still left: end.x 12.7 and lastPos.x -8.2
                    // give int(12.7 - 8.2) = 4, and a span of zero or less ends the side.
                    if (overflow <= 0)
                    {
                        return true;
                    }

                    // Asks for a building sized to fill the hole; its width then replaces the
                    // original one as the chord length.
                    var overflowBuilding = BuildingFactory.Inst.Peek(layer, ref overflow);
                    if (null == overflowBuilding)
                    {
                        // 홀 크기에 해당하는 모델이 없으면 성냥갑을 다 채우지 못했지만 종료하자...
                        return true;
                    }

                    size = overflowBuilding.bounds;
                    beforeChord = size.size[0];

                    currVec = Utility.CalcChordEnd(arc, beforeVec, beforeChord);

                    lastPos = currVec;

                    var pos = (beforeVec + lastPos) * 0.5f;
                    var posVec = pos - arc.center;
                    var posDir = posVec.normalized;
                    // This is the horizontal tangent at the chord midpoint, used to face buildings
                    // along the track on the OnCross and OnInside layers; its sign flips for
                    // clockwise arcs.
                    var cross = Vector3.Cross(Vector3.up, posDir);

                    var quat = Quaternion.identity;
                    var vecPos = Vector3.zero;

                    if( Define.ObjectPositionLayer.OnCross == layer || Define.ObjectPositionLayer.OnInside == layer )
                    {
                        if (arc.clockWise)
                        {
                            quat = Utility.DirToQuaternion(-cross);
                        }
                        else
                        {
                            quat = Utility.DirToQuaternion(cross);
                        }

                        vecPos = arc.center + posDir * arc.radius;
                    }
                    else
                    {
                        // Convex-side buildings face the centre and sit on the arc, while
                        // concave-side buildings face away from it and sit at the chord midpoint.
                        if(convex)
                        {
                            quat = Utility.DirToQuaternion(-posVec);
                            posVec = posVec.normalized;


                            vecPos = arc.center + posVec * arc.radius;
                        }
                        else
                        {
                            quat = Utility.DirToQuaternion(posVec);

                            vecPos = pos;
                        }
                    }
                    
                    BuildingMemento overflowMemo;
                    overflowMemo.prefabInfo = overflowBuilding;
                    overflowMemo.cell = cell;
                    overflowMemo.pos = vecPos;
                    overflowMemo.rot = quat;

                    BuildingAllocator.Inst.Reserve(overflowMemo);

                    // Any arc length still left after this building makes the caller peek again.
                    if (0f < arc.Remained(lastPos))
                    {
                        return false;
                    }

                    return true;
                }
                else
                {
                    // The next chord starts where this one ended.
                    lastPos = currVec;

                    BuildingMemento memo;
                    var pos = (beforeVec + lastPos) * 0.5f;
                    var posVec = pos - arc.center;
                    var posDir = posVec.normalized;
                    var cross = Vector3.Cross(Vector3.up, posDir);

                    memo.prefabInfo = building;
                    memo.cell = cell;

                    if(Define.ObjectPositionLayer.OnCross == layer || Define.ObjectPositionLayer.OnInside == layer )
                    {
                        if (arc.clockWise)
                        {
                            memo.rot = Utility.DirToQuaternion(-cross);
                        }
                        else
                        {
                            memo.rot = Utility.DirToQuaternion(cross);
                        }

                        memo.pos = arc.center + posDir * arc.radius;
                    }
                    else
                    {
                        if(convex)
                        {
                            memo.rot = Utility.DirToQuaternion(-posVec);
                            posVec = posVec.normalized;

                            memo.pos = arc.center + posVec * arc.radius;
                        }
                        else
                        {
                            memo.rot = Utility.DirToQuaternion(posVec);

                            memo.pos = pos;
                        }
                    }

                    BuildingAllocator.Inst.Reserve(memo);


                    if (0f < arc.Remained(lastPos))
                    {
                        return false;
                    }

                    return true;
                }
        }
    }
}
