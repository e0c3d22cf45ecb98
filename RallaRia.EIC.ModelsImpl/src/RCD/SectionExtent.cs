/*
 * Tracks the combined lateral extent of a set of sections. Each section added through AddSection
 * is placed by treating its lateral offset as its midpoint, so its edges sit half its width to
 * either side. The first section sets both edges, and each later one can only push them outward.
 * Width is derived from the two edges on demand.
 */
using RallaRia.EIC.Models.RCD.Log;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.ModelsImpl.RCD
{
    public class SectionExtent
    {
        #region Fields

        BaseNumber _left;
        BaseNumber _right;

        #endregion Fields

        #region Properties

        public BaseNumber Left
        {
            get { return this._left; }
        }

        public BaseNumber Right
        {
            get { return this._right; }
        }

        /// <summary>
        /// Null until a section with a width has been added, since both edges are assigned
        /// together.
        /// </summary>
        public BaseNumber Width
        {
            get
            {
                if (this._left != null && this._right != null)
                {
                    return this._right - this._left;
                }
                return null;
            }
        }

        #endregion Properties

        #region Public Methods

        public void AddSection(ISection section)
        {
            if (section != null && section.Width != null)
            {
                BaseNumber width = new BaseNumber(section.Width.SourceValue,
                    section.Width.SourceUnitOfMeasure);
                BaseNumber halfW = new BaseNumber(section.Width.SourceValue / 2,
                    section.Width.SourceUnitOfMeasure);
                // Example: a first section with offset 10 and width 4 gives edges 8 and 12. A
                // second with offset 0 and width 2 gives a left edge of -1, which replaces 8, and
                // a right edge of 1, which leaves 12.
                if (this._left != null)
                {
                    BaseNumber midpoint = new BaseNumber(section.LateralOffset.SourceValue,
                        section.LateralOffset.SourceUnitOfMeasure);
                    BaseNumber lftEdgeNum = midpoint - halfW;
                    // Both edges use the first section's unit as their target unit, so the
                    // TargetValue comparisons compare like with like.
                    lftEdgeNum.TargetUnitOfMeasure = this._left.TargetUnitOfMeasure;
                    if (this._left.TargetValue > lftEdgeNum.TargetValue)
                    {
                        this._left = lftEdgeNum;
                    }
                    BaseNumber rtEdgeNum = lftEdgeNum + width;
                    rtEdgeNum.TargetUnitOfMeasure = this._right.TargetUnitOfMeasure;
                    if (rtEdgeNum.TargetValue > this._right.TargetValue)
                    {
                        this._right = rtEdgeNum;
                    }
                }
                else
                {
                    this._left = new BaseNumber(section.LateralOffset.SourceValue, 
                        section.LateralOffset.SourceUnitOfMeasure);
                    this._left -= halfW;
                    this._left.TargetUnitOfMeasure = section.LateralOffset.SourceUnitOfMeasure;
                    this._right = this._left + width;
                    this._right.TargetUnitOfMeasure = this._left.TargetUnitOfMeasure;
                }
            }
        }

        #endregion Public Methods
    }
}
