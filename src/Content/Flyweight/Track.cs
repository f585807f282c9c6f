/*
 * Road-building settings are kept one row per track, and this pool does not merge rows. Load fills
 * the public fields straight from the columns.
 */
namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// How a stage's road is built: lanes, widths, textures and how many straight and curved
    /// cells follow each other.
    /// </summary>
    public class Track : Entity
    {
        public static TrackPool POOL { get { return TableLoaderSingle<TrackPool>.INST; } }

        public int TotalLaneCount;
        public float PerLaneWidth;
        public float LineArcDepth;
        public float OutsideWidth;
        public string TrackTexture;
        public string OutsideTexture;
        public float CellRadius;
        public int MinStraightCount;
        public int MaxStraightCount;
        public int MinCurveCount;
        public int MaxCurveCount;

        /// <summary>
        /// Each row of the track table becomes its own Track, because TrackPool does not override
        /// Load to merge rows that repeat an id.
        /// </summary>
        public override void Load(CSVRow row)
        {
            base.Load(row);

            // Public fields, unlike properties, can be out arguments, so each column is read
            // straight into its field with no locals.
            row.Get(Consts.total_lane_count, out TotalLaneCount);
            row.Get(Consts.per_lane_width, out PerLaneWidth);
            row.Get(Consts.line_arc_depth, out LineArcDepth);
            row.Get(Consts.outside_width, out OutsideWidth);
            row.Get(Consts.track_texture, out TrackTexture);
            row.Get(Consts.outside_texture, out OutsideTexture);
            row.Get(Consts.cell_radius, out CellRadius);
            row.Get(Consts.min_straight_count, out MinStraightCount);
            row.Get(Consts.max_straight_count, out MaxStraightCount);
            row.Get(Consts.min_curve_count, out MinCurveCount);
            row.Get(Consts.max_curve_count, out MaxCurveCount);
        }
    }
}
