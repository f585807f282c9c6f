/*
 * Tracks the grid row, column and item index a recycled widget currently shows. LocalPosition
 * reads and writes its transform's local position directly.
 */
using System;
using UnityEngine;

namespace RALNEZO
{
    public class CircularWidget : MonoBehaviour {
        public int RowIndex
        {
            get;
            set;
        }
        
        public int ColIndex
        {
            get;
            set;
        }
        
        public int Index
        {
            get;
            set;
        }
        
        public Vector3 LocalPosition
        {
            get
            {
                return transform.localPosition;
            }
            set
            {
                transform.localPosition = value;
            }
        }
    }
}
