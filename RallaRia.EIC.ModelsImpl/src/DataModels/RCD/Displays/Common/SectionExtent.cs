/*
 * Tracks the combined lateral span of a set of sections. Each added section is centred on its
 * lateral offset, and the stored left and right edges widen to cover it, so Width gives the
 * overall span.
 */
using RallaRia.UnitSystem;
using RallaRia.EIC.Models.RCD.Log;
using RallaRia.EIC.Models.RCD.Setup;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	
	public class SectionExtent
	{
		private BaseNumber _left;
		public BaseNumber Left
		{
			get
			{
				return _left;
			}
		}

		private BaseNumber _right;
		public BaseNumber Right
		{
			get
			{
				return _right;
			}
		}

		/// <summary>
		/// Null until a section with a width has been added.
		/// </summary>
		public BaseNumber Width
		{
			get
			{
				if (null != _right && null != _left)
					return _right - _left;
				return null;
			}
		}

		public void AddSection(ISection section)
		{
			if ((section == null) || (section.Width == null))
			{
				return;
			}
			BaseNumber sectionWidth = new BaseNumber(section.Width.SourceValue,section.Width.SourceUnitOfMeasure);
			BaseNumber halfWidth = new BaseNumber(section.Width.SourceValue/2.0,section.Width.SourceUnitOfMeasure);

			// The first section sets both edges in the unit of its lateral offset, and later
			// sections are compared in that unit. Example: offset 3 and width 4 give left 1 and
			// right 5.
			if (null == _left) 
			{
				_left = new BaseNumber(section.LateralOffset.SourceValue,section.LateralOffset.SourceUnitOfMeasure);
				_left -= halfWidth;
				_left.TargetUnitOfMeasure = section.LateralOffset.SourceUnitOfMeasure;
				_right = _left + sectionWidth;
				_right.TargetUnitOfMeasure = _left.TargetUnitOfMeasure;
				return;
			}

			BaseNumber sectionLeft;
			sectionLeft = new BaseNumber(section.LateralOffset.SourceValue,section.LateralOffset.SourceUnitOfMeasure);
			sectionLeft -= halfWidth;
			sectionLeft.TargetUnitOfMeasure = _left.TargetUnitOfMeasure;
			// Edges only grow. With edges 1..5, a section at offset 6 with width 2 spans 5..7, so
			// left stays 1 and right moves to 7.
			if (_left.TargetValue > sectionLeft.TargetValue)
			{
				_left = sectionLeft;
			}
			BaseNumber sectionRight = sectionLeft + sectionWidth;
			sectionRight.TargetUnitOfMeasure = _right.TargetUnitOfMeasure;
			if (sectionRight.TargetValue > _right.TargetValue)
			{
				_right = sectionRight;
			}
		}
	}



}
